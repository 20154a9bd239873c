/*
 * Finds plugin assemblies in a folder, creates each concrete type that implements IGisPlugin, and
 * keeps only the plugins whose Initialize accepts the given host. A failure while loading or
 * scanning a file is logged, and the remaining files are still processed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NLog;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Controls
{
    /// <summary>
    /// Менеджер плагинов GisManager
    /// </summary>
    public class GisPluginManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Загрузка плагинов GisManager
        /// </summary>
        /// <param name="host">Хост плагинов</param>
        /// <param name="path">Путь плагинов</param>
        /// <returns>Список плагинов</returns>
        public static List<IGisPlugin> Load(IGisPluginHost host, string path)
        {
            var pluginList = new List<IGisPlugin>();

            DirectoryInfo di = new DirectoryInfo(path);
            // The pattern accepts names that start with ZalbeNex.GIS. and end in .dll; the check
            // below tests the same conditions again.
            var files = di.GetFiles("ZalbeNex.GIS.*.dll");
            foreach (var file in files)
            {
                try
                {
                    if (file.Extension == ".dll" && file.Name.Contains("ZalbeNex.GIS"))
                    {
                        // If GetTypes or any later step throws, the catch below logs the error and
                        // the rest of this assembly's types are skipped.
                        var types = Assembly.LoadFile(file.FullName).GetTypes();
                        foreach (var type in types)
                        {
                            // The interface is matched by its full name as a string, and abstract
                            // types are excluded because they can't be created.
                            if (type.GetInterface("ZalbeNex.GIS.Interface.IGisPlugin") != null && !type.IsAbstract)
                            {
                                // Requires a public parameterless constructor; without one
                                // Activator throws and the rest of the file is skipped.
                                var plugin = (IGisPlugin)Activator.CreateInstance(type);
                                if (plugin.Initialize(host))
                                {
                                    pluginList.Add(plugin);
                                }
                                else
                                {
                                    // A plugin that refuses the host is logged by its PluginName
                                    // and left out of the result.
                                    Logger.Error(string.Format("Не удалось загрузить плагин {0}", plugin.PluginName));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
            return pluginList;
        }

        private static Assembly MyResolveEventHandler(
            object sender, ResolveEventArgs args)
        {
            string sAssemblyFilename = "";

            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            AssemblyName[] assemblies = thisAssembly.GetReferencedAssemblies();
            foreach (AssemblyName assemblyName in assemblies)
            {
                if (assemblyName.FullName.Substring(0,
                    assemblyName.FullName.IndexOf(",")) == args.Name.Substring(0,
                      args.Name.IndexOf(",")))
                {
                    // Build the path to the referenced assembly.
                    sAssemblyFilename = string.Format("C:\\Myassemblies\\{0}.dll",
                      args.Name.Substring(0, args.Name.IndexOf(",")));
                    break;
                }
            }

            Assembly sAssmRef =
              Assembly.LoadFrom(sAssemblyFilename);
            return sAssmRef;
        }

        public void LoadPlugins()
        {
        }
    }
}
