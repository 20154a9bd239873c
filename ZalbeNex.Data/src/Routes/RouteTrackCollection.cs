/*
 * Keeps a list of route tracks whose file paths are stored as an XML list of strings in
 * routes.cfg. Load reads that list and loads each file that exists through RouteTrack.Load. Save
 * first rewrites routes.cfg from the tracks' FileName values and then asks each track to save its
 * own file, so the two stay in step only through these two methods.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

#endregion

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// Route files listed by path in routes.cfg inside Dir. Dir stays empty if the directory could
    /// not be created or routes.cfg could not be read, and Save then writes nothing.
    /// </summary>
    public class RouteTrackCollection : CollectionBase, IEnumerable<RouteTrack>
    {
        /// <summary>
        /// This is a public field, so callers can change it directly. Save uses whatever it holds
        /// when called.
        /// </summary>
        public string Dir = "";


        public static RouteTrackCollection Load(string dir)
        {
            var newItem = new RouteTrackCollection();
            try
            {
                try
                {
                    // A missing directory is created at load time, so a first run starts with an
                    // empty but usable folder.
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    newItem.Dir = dir;
                }
                catch (Exception)
                {
                    return newItem;
                }
                
                // The path is joined with a backslash instead of Path.Combine.
                var configFileName = dir + @"\routes.cfg";
                var routes = new List<string>();
                if (File.Exists(configFileName))
                {
                    using (FileStream fileStream = new FileStream(configFileName, FileMode.Open))
                    {
                        XmlSerializer serializer2 = new XmlSerializer(typeof(List<string>));
                        // routes.cfg is read as a list of strings, one full route file path per
                        // entry. If the file is absent, the list stays empty.
                        routes = (List<string>)serializer2.Deserialize(fileStream);
                    }
                }

                foreach (string fileName in routes)
                {
                    // A listed file that no longer exists is skipped. The next Save then leaves it
                    // out of routes.cfg.
                    if (File.Exists(fileName))
                    {
                        // RouteTrack.Load catches its own read errors, so a file that fails to
                        // parse still adds the track that Load returns.
                        var newTrack = RouteTrack.Load(fileName);
                        newItem.Add(newTrack);
                    }
                }


            }
            catch (Exception)
            {
                // Any failure gives an empty collection with an empty Dir, so a later Save does
                // not write routes.cfg over the routes that were not loaded.
                return new RouteTrackCollection();
            }
            return newItem;
        }

        /// <summary>
        /// With an empty Dir, Directory.Exists gives false and CreateDirectory throws, which is
        /// caught here. Save then returns without writing anything, which is how a failed Load is
        /// kept from overwriting routes.cfg.
        /// </summary>
        public void Save()
        {
            try
            {
                try
                {
                    if (!Directory.Exists(Dir))
                        Directory.CreateDirectory(Dir);
                }
                catch (Exception)
                {
                    return;
                }


                string configFileName = Dir + @"\routes.cfg";
                var fileNames = new List<string>();
                foreach (var track in this)
                {
                    fileNames.Add(track.FileName);
                }
                // FileMode.Create replaces routes.cfg completely, so it lists exactly the tracks
                // now in the collection, in their order.
                using (FileStream fileStream = new FileStream(configFileName, FileMode.Create))
                {
                    XmlSerializer serializer2 = new XmlSerializer(typeof(List<string>));
                    serializer2.Serialize(fileStream, fileNames);
                }
                // Each track logs its own save errors. Other exceptions are passed on to the caller.
                foreach (RouteTrack track in this)
                {
                    track.Save();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Add(RouteTrack trackFile)
        {
            List.Add(trackFile);
        }

        public void Remove(RouteTrack route)
        {
            List.Remove(route);
        }

        public RouteTrack this[int index]
        {
            get { return (RouteTrack)List[index]; }
        }

        /// <summary>
        /// Returns the first track whose FileName matches exactly, using a case-sensitive string
        /// comparison, or null if none does.
        /// </summary>
        public RouteTrack GetRouteTrack(string fileName)
        {
            RouteTrack track = null;
            for (int i = 0; i < List.Count; i++)
            {
                if (this[i].FileName == fileName)
                {
                    track = this[i];
                    break;
                }
            }
            return track;
        }

        public int IndexOf(RouteTrack track)
        {
            return List.IndexOf(track);
        }

        #region Implementation of IEnumerable ...

        /// <summary>
        /// This hides CollectionBase's non-generic enumerator, so foreach over this collection
        /// yields RouteTrack values directly.
        /// </summary>
        public new IEnumerator<RouteTrack> GetEnumerator()
        {
            foreach (var item in List)
            {
                yield return (RouteTrack)item;
            }
        }

        #endregion
    }
}
