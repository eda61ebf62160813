/*
 * Discovers plugin classes in assemblies on disk and keeps one instance of each in typed,
 * string-keyed registries. A caller creates InterfacePlugin<TValue> registries, hands them to a
 * PluginLoader with AddInterface, then calls LoadPlugins or LoadPlugin; registries added
 * afterwards receive nothing from earlier loads. LoadPlugins passes each file matching any filter
 * in any path to LoadPlugin, which stores an instance of every type implementing a registry's
 * interface under the type's full name and returns the count stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Gardavel.Core.Plugins
{
    /// <summary>
    /// Non-generic view of a registry, letting the loader keep registries of different value types
    /// in one list and add instances typed only as object.
    /// </summary>
    public interface IPlugintype
    {
        Type GetPluginType();
        Type GetMyType();
        void UnprotectedAdd(string Key, object Value);
        bool ContainsKey(string Key);
    }

    public class InterfacePlugin<TValue> : IPlugintype
    {
        //The private field that handles the PlugIn interface
        private Dictionary<string, TValue> myList = new Dictionary<string, TValue>();

        //Get only
        public TValue this[string s]
        {
            get
            {
                // A missing key yields default(TValue), null for reference types, rather than
                // throwing.
                if (myList.ContainsKey(s))
                    return myList[s];
                else
                    return default(TValue);
            }
        }

        public void Clear()
        {
            myList.Clear();
        }

        public override string ToString()
        {
            return typeof(TValue).ToString();
        }

        //Returns a type with which this interface has been specialized.
        public Type GetPluginType()
        {
            return typeof(TValue);
        }

        //Returns this type.
        public Type GetMyType()
        {
            return this.GetType();
        }

        //Returns true if the key is already registered.
        public bool ContainsKey(string Key)
        {
            return myList.ContainsKey(Key);
        }

        public void Add(string Key, TValue Value)
        {
            myList.Add(Key, Value);
        }

        public List<string> GetKeys()
        {
            List<string> l = new List<string>();
            foreach (string k in myList.Keys)
            {
                l.Add(k);
            }
            return l;
        }

        public List<TValue> GetValues()
        {
            List<TValue> l = new List<TValue>();
            foreach (TValue v in myList.Values)
            {
                l.Add(v);
            }
            return l;
        }

        public void UnprotectedAdd(string Key, object Value)
        {
            // The cast throws InvalidCastException when Value is not a TValue; LoadPlugin catches
            // this.
            myList.Add(Key, (TValue)Value);
        }
    }





    public class PluginLoader
    {
        private List<string> Paths = new List<string>();
        private List<string> Filters = new List<string>();
        private List<IPlugintype> iPlugins = new List<IPlugintype>();

        public PluginLoader(string path, string filter)
        {
            Paths.Add(path);
            Filters.Add(filter);
        }

        public PluginLoader()
        {
            // Defaults to the working directory, not necessarily the executable's folder.
            Paths.Add(Environment.CurrentDirectory);
            Filters.Add("*.dll");
        }

        public void AddPath(string path)
        {
            if (!Paths.Contains(path))
            {
                // A missing directory is created; if creation fails the path is dropped silently.
                if (!Directory.Exists(path))
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        return;
                    }
                }
                Paths.Add(path);
            }
        }

        //Recover the paths
        public List<string> GetPaths()
        {
            // Returns the internal list itself, so changes made by the caller affect later loads.
            return Paths;
        }

        public void AddFilter(string filter)
        {
            if (!Filters.Contains(filter))
            {
                Filters.Add(filter);
            }
        }


        public void AddInterface(IPlugintype T)
        {
            iPlugins.Add(T);
        }




        // LoadPlugins - load the plug-ins from the list

        public int LoadPlugins()
        {
            int k = 0;


            // A directory passed to the two-argument constructor is never checked, so if it does
            // not exist GetFiles throws out of this method.
            foreach (string pathtemp in Paths)
            {


                DirectoryInfo updir = new DirectoryInfo(pathtemp);

                foreach (string filtertemp in Filters)
                {
                    foreach (FileInfo ifile in updir.GetFiles(filtertemp))
                    {
                        k += LoadPlugin(ifile.FullName);
                    }
                }
            }

            return k;

        }



        //Single File Loader - load the plugins from a single file
        public int LoadPlugin(string sFile)
        {
            int k = 0;
            Type[] types;

            //Load the file into the assembly.
            Assembly a;
            // Any load or type-listing failure, e.g. a file that is not a .NET assembly, makes the
            // file count 0.
            try
            {
                a = System.Reflection.Assembly.LoadFile(sFile);
                types = a.GetTypes();
            }
            catch (Exception)
            {

                return 0;
            }


            //Try to find the interfaces in the assembly to instantiate the classes.
            foreach (Type temptype in types)
            {
                foreach (IPlugintype iplug in iPlugins)
                {
                    //	Note that the interface is specialized.							
                    string ifname = iplug.GetPluginType().ToString();

                    // Matching is by the full name of TValue, and GetInterface searches only
                    // interfaces, so a registry whose TValue is a class never matches.
                    Type tint = temptype.GetInterface(ifname);

                    //If the interface is found, add it to the plug-in list.
                    if (null != tint)
                    {
                        // Skipping types already registered keeps Add from throwing when the same
                        // type is seen again, e.g. through overlapping filters.
                        if (!(iplug.ContainsKey(temptype.FullName)))
                        {
                            try
                            {
                                // CreateInstance needs a public parameterless constructor;
                                // abstract types or types without one throw, and the empty catch
                                // skips them.
                                object obj = a.CreateInstance(temptype.FullName);
                                iplug.UnprotectedAdd(temptype.FullName, obj);

                                k++;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                }//foreach iPlugins as iplug
            } //foreach types as temptype


            return k;

        }//LoadPlugin



    }//plugin class

}
