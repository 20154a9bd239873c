/*
 * Builds the rubric tree once, in the constructor, from the Settings/rubricator.xml resource, then
 * links orgs into subrubrics as AddOrg is called. Three dictionaries index the same objects:
 * rubrics and subrubrics by id, and every accepted org by id. Subrubrics must already exist when
 * an org naming them arrives, because AddOrg throws for unknown subrubric ids. Callers read
 * results through copies of the top-level dictionaries, whose entries are still the live rubric
 * and org objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Xml;

namespace View.Rubrication
{
    public class Rubricator : IRubricator
    {
        protected AddrObjects.City _cityOwner;
        /// <summary>Dictionary: Key: OrgId; Value: Org</summary>
        protected Dictionary<int, Objects.Org> _orgsById { get; private set; }
        /// <summary>Dictionary: Key: RubricId; Value: Rubric</summary>
        protected Dictionary<int, Rubric> _rubricsById { get; private set; }
        /// <summary>Dictionary: Key: SubrubricId; Value: Subrubric</summary>
        protected Dictionary<int, Subrubric> _subrubricsById { get; private set; }

        public Rubricator()
        {
            _rubricsById = new Dictionary<int, Rubric>();
            _subrubricsById = new Dictionary<int, Subrubric>();
            _orgsById = new Dictionary<int, Objects.Org>();

            const string rubricatorResourcesPath = "Settings/rubricator.xml";
            Uri uri = new Uri(rubricatorResourcesPath, UriKind.Relative);
            // The path is resolved against the application's site of origin; a missing file stops
            // construction with an assert exception.
            StreamResourceInfo streamInfo = Application.GetRemoteStream(uri);
            if (streamInfo == null || streamInfo.Stream == null)
            {
                throw new MyLib.AssertException("Файл '" + rubricatorResourcesPath + "' не найден.");
            }

            StreamReader reader = new StreamReader(streamInfo.Stream);
            StringReader sr = new StringReader(reader.ReadToEnd());
            XmlReader xmlReader = XmlReader.Create(sr);
            // Subrubric elements attach to the last Rubric element read, in document order,
            // whatever their nesting.
            Rubric curRubric = null;
            while (xmlReader.Read())
            {
                // Only element starts matter; other element names fall through the switch and are
                // ignored.
                if (xmlReader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                switch (xmlReader.Name)
                {
                    case "Rubric":
                        {
                            // A missing Id or Name attribute or a non-integer Id throws here; a
                            // repeated rubric Id throws from Dictionary.Add.
                            var id = int.Parse(xmlReader.GetAttribute("Id").Trim());
                            var name = xmlReader.GetAttribute("Name").Trim();
                            curRubric = new Rubric(id, name);
                            _rubricsById.Add(curRubric.Id, curRubric);
                            break;
                        }
                    case "Subrubric":
                        {
                            if (curRubric == null)
                            {
                                throw new MyLib.AssertException("Subrubric without Rubric?");
                            }
                            var id = int.Parse(xmlReader.GetAttribute("Id").Trim());
                            var name = xmlReader.GetAttribute("Name").Trim();
                            var subrubric = new Subrubric(id, name, curRubric);
                            if (_subrubricsById.ContainsKey(subrubric.Id))
                            {
                                throw new MyLib.AssertException("Subrubric Id = " + subrubric.Id + " already exists.");
                            }
                            _subrubricsById.Add(subrubric.Id, subrubric);
                            // Each subrubric goes into both the global index and its rubric's own
                            // dictionary, so one object is reachable both ways.
                            curRubric.SubrubricsById.Add(subrubric.Id, subrubric);
                            break;
                        }
                }
            }
        }
        
        public void AddOrg(Objects.Org org)
        {
            // An org already registered is skipped entirely, so repeated calls with the same org
            // have no further effect.
            if (_orgsById.ContainsKey(org.OrgId))
            {
                return;
            }

            _orgsById.Add(org.OrgId, org);

            foreach (var subrubricId in org.SubrubricsId)
            {
                Subrubric subrubric;
                if (!_subrubricsById.TryGetValue(subrubricId, out subrubric))
                {
                    throw new MyLib.AssertException("SububricId = " + subrubricId + " isn't found.");
                }

                // Rejects an org listed twice in the same subrubric.
                if (subrubric.OrgsById.ContainsKey(org.OrgId))
                {
                    throw new MyLib.AssertException("OrgId = " + org.OrgId + " already exists.");
                }

                subrubric.OrgsById.Add(org.OrgId, org);
            }
        }
       
        /// <summary>Dictionary: Key: OrgId; Value: Org</summary>
        public Dictionary<int, Objects.Org> OrgsById_Copy { get { return new Dictionary<int, Objects.Org>(_orgsById); } }
        /// <summary>
        /// Counts distinct accepted orgs, unlike rubric counts, which count an org once per
        /// subrubric.
        /// </summary>
        public int OrgsCount { get { return _orgsById.Count; } }
        /// <summary>Dictionary: Key: RubricId; Value: Rubric</summary>
        public Dictionary<int, Rubric> RubricsById_Copy { get { return new Dictionary<int, Rubric>(_rubricsById); } }
    }
}
