/*
 * Keeps the export profiles in memory, keyed by id, and mirrors them to an XML file beside the
 * configuration. loadProfiles replaces the memory with the file's profiles and saveProfiles writes
 * all of them back. Adding, removing and editing change only the memory until saveProfiles is
 * called, while resetProfiles deletes the file and empties the memory together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Mono.Unix;

using AudioCuesheetEditor.FileAccess;

namespace AudioCuesheetEditor.Export
{
	/// <summary>
	/// The export profiles, stored in an XML file beside config.xml.
	/// </summary>
	public class ExportProfileFile
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_EXPORT_PROFILES_FILENAME = "exportProfiles.xml";

		/// <summary>
		/// Sorted by id, so getProfileIDs and the saved file list profiles in ascending id order.
		/// </summary>
		private SortedDictionary<int, ExportProfile> dProfiles = new SortedDictionary<int, ExportProfile>();

		public static string getStrFilePath()
		{
			return Optionfile.getStrPathBesideConfiguration(CONST_STR_EXPORT_PROFILES_FILENAME);
		}

		public void loadProfiles()
		{
			log.debug("loadProfiles called");
			// Clearing first means a missing file leaves no profiles, and a broken one keeps only
			// those read before the error.
			dProfiles.Clear();
			try
			{
				if (File.Exists(getStrFilePath()))
				{
					XmlDocument xmlProfiles = new XmlDocument();
					xmlProfiles.Load(getStrFilePath());
					foreach (XmlNode node in xmlProfiles.SelectNodes("//exportProfiles/profile"))
					{
						// A missing id attribute or child element throws and stops loading there.
						// A repeated id keeps the later profile through the indexer below.
						ExportProfile epProfile = new ExportProfile(int.Parse(node.Attributes["id"].Value), node.SelectSingleNode("name").InnerText);
						epProfile.setStrFilename(node.SelectSingleNode("filename").InnerText);
						epProfile.setStrSyntaxHeader(node.SelectSingleNode("header").InnerText);
						epProfile.setStrSyntaxTracks(node.SelectSingleNode("tracks").InnerText);
						epProfile.setStrSyntaxFooter(node.SelectSingleNode("footer").InnerText);
						dProfiles[epProfile.getIntID()] = epProfile;
					}
				}
			}
			catch (Exception e)
			{
				log.error(e.ToString());
			}
		}

		public bool saveProfiles()
		{
			log.debug("saveProfiles called");
			try
			{
				// Creates the folder so the first save works.
				Directory.CreateDirectory(Path.GetDirectoryName(getStrFilePath()));
				XmlWriterSettings xwsSettings = new XmlWriterSettings();
				xwsSettings.Indent = true;
				// The file is overwritten; disposing the writer at the end of using flushes it.
				using (XmlWriter writer = XmlWriter.Create(getStrFilePath(), xwsSettings))
				{
					writer.WriteStartElement("exportProfiles");
					foreach (ExportProfile epProfile in dProfiles.Values)
					{
						writer.WriteStartElement("profile");
						writer.WriteAttributeString("id", epProfile.getIntID().ToString());
						writer.WriteElementString("name", epProfile.getStrName());
						writer.WriteElementString("filename", epProfile.getStrFilename());
						writer.WriteElementString("header", epProfile.getStrSyntaxHeader());
						writer.WriteElementString("tracks", epProfile.getStrSyntaxTracks());
						writer.WriteElementString("footer", epProfile.getStrSyntaxFooter());
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
				return true;
			}
			catch (Exception e)
			{
				log.error(e.ToString());
				return false;
			}
		}

		/// <summary>
		/// Deletes all stored export profiles.
		/// </summary>
		public bool resetProfiles()
		{
			log.debug("resetProfiles called");
			try
			{
				// File.Delete doesn't throw for a missing file, and memory is cleared only after
				// the delete succeeds.
				File.Delete(getStrFilePath());
				dProfiles.Clear();
				return true;
			}
			catch (Exception e)
			{
				log.error(e.ToString());
				return false;
			}
		}

		public int[] getProfileIDs()
		{
			return new List<int>(dProfiles.Keys).ToArray();
		}

		public ExportProfile getProfileByID(int _intID)
		{
			ExportProfile epProfile = null;
			// Null for an unknown id.
			dProfiles.TryGetValue(_intID, out epProfile);
			return epProfile;
		}

		/// <summary>
		/// Adds a new profile with a fresh id and a default name.
		/// </summary>
		public ExportProfile addNewExportProfile()
		{
			int intID = 1;
			foreach (int intUsedID in dProfiles.Keys)
			{
				// The new id is one above the highest, at least 1: ids 2 and 5 give 6, none gives
				// 1. Freed lower ids are not reused.
				intID = Math.Max(intID, intUsedID + 1);
			}
			ExportProfile epProfile = new ExportProfile(intID, Catalog.GetString("new exportprofile") + " " + intID);
			dProfiles[intID] = epProfile;
			return epProfile;
		}

		public bool removeProfileByID(int _intID)
		{
			log.debug("removeProfileByID called with " + _intID);
			// False for an unknown id; the file keeps the profile until the next saveProfiles.
			return dProfiles.Remove(_intID);
		}
	}
}
