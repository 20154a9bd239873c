/*
 * Loads plugins from the .dll files in one directory. Each assembly is loaded and searched for the
 * first type implementing an interface with the given simple name. That type is instantiated, cast
 * to IPlugin and given the host, so each assembly yields at most one plugin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NLog;
using ZalbeNex.Data.Interfaces;


namespace ZalbeNex
{
    public static class PluginManager
    {
        public static List<IPlugin> Load(string dir, string interfaceName, IPluginHost host)
        {
            var assembliesList = new List<string>();
            var pluginlist = new List<IPlugin>();

            try
            {
                DirectoryInfo di = new DirectoryInfo(dir);
                // Lists only files directly in dir; a missing directory throws, so Load returns
                // null.
                FileInfo[] fi = di.GetFiles("*.dll");
                foreach (FileInfo fileinfo in fi)
                    assembliesList.Add(fileinfo.FullName);

                Assembly ObjAssembly;
                foreach (string AssemblyName in assembliesList)
                {
                    ObjAssembly = Assembly.LoadFrom(AssemblyName);
                    Type t = ExamineAssembly(ObjAssembly, interfaceName);
                    if (t != null)
                    {
                        var o = CreateInstance(ObjAssembly, string.Format("{0}.{1}", t.Namespace, t.Name));
                        o.Host = host;
                        pluginlist.Add(o);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in any assembly, such as one that cannot be loaded, discards the
                // plugins already found.
                return null;
            }

            return pluginlist;
        }

        private static Type ExamineAssembly(Assembly assembly, string interfaceName)
        {
            Type[] AssemblyTypes = assembly.GetTypes();

            foreach (var a in AssemblyTypes)
            {
                Type[] interfaces = a.GetInterfaces();
                foreach (Type i in interfaces)
                {
                    // Matches by Name only, so an interface with that name in any namespace
                    // counts.
                    if (i.Name == interfaceName)
                        return a;
                }
            }


            return null;
        }

        public static IPlugin CreateInstance(Assembly assembly, string objName)
        {
            // Assembly.CreateInstance returns null when no type has that name, and then setting
            // Host in Load throws.
            return (IPlugin) assembly.CreateInstance(objName);
        }
    }
}
