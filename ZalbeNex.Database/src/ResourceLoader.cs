using System.IO;
using System.Reflection;

namespace ZalbeNex.Database
{
    /// <summary>
    /// Загрузка файлов (скриптов БД), встроенных в сборку.
    /// </summary>
    public static class ResourceLoader
    {
        /// <summary>
        /// Opens a file given by its path relative to the project, such as "Scripts\alarms_install.sql":
        /// from the disk when fromFileSystem is set, otherwise the resource embedded in this assembly
        /// under the namespace and the path with dots.
        /// </summary>
        public static Stream GetFileStream(string name, bool fromFileSystem)
        {
            if (fromFileSystem)
                return File.OpenRead(name);

            var assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream(typeof(ResourceLoader).Namespace + "." + name.Replace('\\', '.').Replace('/', '.'));
            if (stream == null)
                throw new FileNotFoundException("Ресурс не найден", name);
            return stream;
        }
    }
}
