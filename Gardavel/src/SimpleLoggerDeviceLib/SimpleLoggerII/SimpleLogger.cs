/*
 * Declares eighteen logger model classes that derive from BaseSimpleLoggerDevice and implement
 * ICp210XDevice and IGardavelDevice. The classes differ only in the model string and numeric id
 * they report. Each one sets the same combined connection entry and returns the same fixed
 * hardware identifier string. Each discovers itself by passing the inherited VID and PID to
 * DiscoverCP210xDeviceByUsb, and satisfies IGardavelDevice.GetDeviceList with an explicit member
 * that forwards to the inherited list. A change meant for all models has to be made in every
 * class, or moved into the base.
 */
using System.Collections.Generic;
using DeviceScanBase;
using DeviceScanBase.PluginInterfaces;
using DeviceScanBase.DeviceIOMethods;




namespace SimpleLoggerDeviceLib.SimpleLoggerII
{
    public class L264 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        /// <summary>
        /// The reported model string is the class name, and ModelId is its digits without letters:
        /// "L264" gives 264.
        /// </summary>
        public string DeviceReportedModelId => "L264";
        public int ModelId => 264;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// Assigns the same one-element array that BaseSimpleLoggerDevice assigns, so this override
        /// currently changes nothing; a change made only in the base would not reach this model.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// Replaces the base class's empty identifier with a fixed literal; the literal is not
        /// built from the VID and PID properties, so editing those changes discovery but not this
        /// string.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// Passes the VID and PID inherited from BaseSimpleLoggerDevice to
        /// DiscoverCP210xDeviceByUsb and returns that bool as is.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        /// <summary>
        /// This is an explicit interface member, so it is reachable only through an IGardavelDevice
        /// reference. It forwards to the inherited list unchanged.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class AL834 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        /// <summary>
        /// Letter prefixes are dropped from ModelId, so "AL834" maps to 834; code that needs the
        /// prefix has to read DeviceReportedModelId.
        /// </summary>
        public string DeviceReportedModelId => "AL834";
        public int ModelId => 834;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// Same arguments as every other class here, so DiscoverCP210xDeviceByUsb receives nothing
        /// that identifies AL834 in particular.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class CL601 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "CL601";
        /// <summary>
        /// All eighteen ModelId values in this file are distinct, so 601 still separates CL601 from
        /// the rest even with its prefix removed.
        /// </summary>
        public int ModelId => 601;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// Without this override the base would return string.Empty; the value here is identical
        /// across all models.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L101 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        /// <summary>
        /// Keep DeviceReportedModelId and ModelId in step when adding a model: "L101" pairs with
        /// 101.
        /// </summary>
        public string DeviceReportedModelId => "L101";
        public int ModelId => 101;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// The array holds one element whose value ORs Scan, Download and CommunicateOnly together,
        /// rather than three separate elements, so its Length is 1.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L102 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L102";
        public int ModelId => 102;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// The VID and PID appear here with "VID_" and "PID_" prefixes joined by "&amp;", a format
        /// the base properties themselves do not carry.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            // Returns true or false straight from DiscoverCP210xDeviceByUsb; no model-specific
            // check follows the call.
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L104 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L104";
        public int ModelId => 104;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        /// <summary>
        /// Both ways of calling GetDeviceList on an L104 end in the same inherited list, since this
        /// forwarder adds nothing of its own.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L111 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L111";
        public int ModelId => 111;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// Overrides with the value the base already sets; AddSupportedConnections is protected, so
        /// only code in the class hierarchy can call it.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// Same literal as every model in this file, so this identifier does not distinguish L111
        /// from L101 or the others.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L261 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        /// <summary>
        /// The model string "L261" and the id 261 are the only values this class adds over the
        /// common pattern.
        /// </summary>
        public string DeviceReportedModelId => "L261";
        public int ModelId => 261;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            // Reads VID and PID through the base properties on each call; both are fixed strings,
            // so every call passes the same values.
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L322 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L322";
        public int ModelId => 322;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// Fixed identifier text; it has to be updated together with VID and PID in the base if
        /// that pair changes, since nothing links them.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// VID and PID come from BaseSimpleLoggerDevice, so changing the pair there changes the
        /// discovery arguments for all eighteen classes at once.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L404 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L404";
        public int ModelId => 404;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// Leaving this override out would fall back to the base version, which sets the same
        /// array, so the supported connections would not change.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// There is no exception handling here, so anything DiscoverCP210xDeviceByUsb throws
        /// reaches the caller.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        /// <summary>
        /// Returns whatever the inherited GetDeviceList returns, including null if it returns null;
        /// no filtering by model happens here.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L432 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L432";
        /// <summary>
        /// ModelId is an int literal, not parsed from DeviceReportedModelId, so the two can drift
        /// apart if only one is edited.
        /// </summary>
        public int ModelId => 432;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        /// <summary>
        /// The base keyword makes this a non-virtual call, so an override of GetDeviceList in a
        /// class derived from L432 would not be used by this forwarder.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L481 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L481";
        /// <summary>
        /// Both properties are expression-bodied with no setter, so the model string and id cannot
        /// be changed at run time.
        /// </summary>
        public int ModelId => 481;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// Testing for Download means checking that bit in the single element; searching the array
        /// for an element equal to ConnectionType.Download finds nothing, because the only element
        /// holds all three flags.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L562 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L562";
        public int ModelId => 562;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// The identifier is returned even when DiscoverDevice has not been called or returned
        /// false; it is a constant, not a detection result.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L564 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L564";
        /// <summary>
        /// 564 differs from 562 by one digit only; when a class is copied to add a model, both
        /// model members must be changed, or two classes report the same id.
        /// </summary>
        public int ModelId => 564;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        /// <summary>
        /// connectionTypes is inherited; this assignment replaces any array already stored there
        /// rather than appending to it.
        /// </summary>
        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L642 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L642";
        public int ModelId => 642;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// DiscoverDevice is declared on each model rather than in BaseSimpleLoggerDevice, so the
        /// base class itself has no discovery method of this name.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class L702 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "L702";
        /// <summary>
        /// ModelId values are plain constants and nothing in this file checks them for uniqueness,
        /// so a duplicate would compile without complaint.
        /// </summary>
        public int ModelId => 702;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// The "&amp;" separates the two parts inside one string; the method returns this value
        /// regardless of connection state.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class ML912 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "ML912";
        /// <summary>
        /// The two-letter prefix "ML" is dropped too: "ML912" gives 912.
        /// </summary>
        public int ModelId => 912;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        /// <summary>
        /// Same identifier string as the single-letter models; the prefix in the model name has no
        /// effect on it.
        /// </summary>
        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }

    public class ML914 : Gardavel.Device.SimpleLogger.BaseSimpleLoggerDevice, ICp210XDevice, IGardavelDevice
    {
        #region Device meta-data Implementation

        public string DeviceReportedModelId => "ML914";
        /// <summary>
        /// The last model in the file follows the same rule of name digits as id: "ML914" gives
        /// 914, next to 912 for ML912.
        /// </summary>
        public int ModelId => 914;
        #endregion  //--- Device meta-data

        #region Connectivity Implementation

        protected override void AddSupportedConnections()
        {
                   // Capture, Download, Communicate
            connectionTypes = new ConnectionType[] {  ConnectionType.Scan | ConnectionType.Download | ConnectionType.CommunicateOnly };
        }
        #endregion   //--- Connectivity 



        public override string GetHardwareIdentifier()
        {
                return "VID_10C4&PID_EA60";
            }



        /// <summary>
        /// Discovery here works exactly like the first class: the inherited VID and PID go into
        /// DiscoverCP210xDeviceByUsb and its result comes back unchanged.
        /// </summary>
        public bool DiscoverDevice()
        {
            return DiscoverCP210xDeviceByUsb(VID, PID);
        }

        /// <summary>
        /// Explicit member forwarding to the inherited list, as in each class above; it is
        /// reachable only through an IGardavelDevice reference.
        /// </summary>
        List<DeviceSettings> IGardavelDevice.GetDeviceList() => base.GetDeviceList();
    }
}
