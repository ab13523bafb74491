/*
 * Reads and writes the editor's settings as one XML file under the user's personal folder, in a
 * configuration root element with one child element per setting. loadConfiguration parses the file
 * into a document kept in a field, and every getter then reads its setting from that document,
 * falling back to a built-in default when nothing was loaded, the element is absent or its text
 * cannot be converted. save works the other way: it takes the current values from the Option
 * object given to the constructor and rewrites the whole file. The getters do not depend on the
 * constructor's Option, and save does not depend on a prior load.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Text;
using System.Collections.Generic;
using AudioCuesheetEditor.Common.Cryptography;


namespace AudioCuesheetEditor.FileAccess
{
	public class Optionfile
	{
		/// <summary>
		/// Full path of the settings file, built as the personal folder, then .AudioCuesheetEditor,
		/// configuration and config.xml. It is public and not readonly, so a change to it moves
		/// where load, save and getStrPathBesideConfiguration all point.
		/// </summary>
		public static String strOptionfilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + ".AudioCuesheetEditor" + Path.DirectorySeparatorChar  + "configuration" + Path.DirectorySeparatorChar  + "config.xml";
		/// <summary>
		/// Source of the values written by save; the getters never read it.
		/// </summary>
		private Option objOption;
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Parsed settings document, or null before loadConfiguration has run or after a failed
		/// load. Every getter checks it for null first and then returns its default.
		/// </summary>
		XmlDocument xmlConfiguration;
		
		/// <summary>
		/// Gets the path of a file that is kept beside config.xml.
		/// </summary>
		public static string getStrPathBesideConfiguration(string _strFilename)
		{
			// Takes the directory part of the full settings path and appends the name. For
			// example, with the default path, "x.log" gives the configuration folder followed by
			// x.log. No check is made that the file exists.
			return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(strOptionfilePath)), _strFilename);
		}
		
		public Optionfile (Option _objOption)
		{
			// The Option object is required here because save reads every value from it with no
			// null check of its own.
			if(_objOption == null)
			{
				throw new Exception("Error! You need to provide a Option class object");
			}
			
			objOption = _objOption;
		}
		
		
		/// <summary>
		/// Replaces the stored document on every call, so a failed reload also drops settings that
		/// were loaded earlier, and the getters go back to their defaults. Only XML syntax errors,
		/// a missing file and a missing folder are caught and logged. Other failures, such as a
		/// denied access, propagate to the caller.
		/// </summary>
		public bool loadConfiguration()
		{
			bool bReturnValue = false;
			try
			{
				xmlConfiguration = new XmlDocument();
				// With no resolver, Load does not fetch external DTDs or entities that the file
				// refers to.
				xmlConfiguration.XmlResolver = null;
				xmlConfiguration.Load(Path.GetFullPath(strOptionfilePath));
				bReturnValue = true;
			}
			catch (XmlException ex)
			{
				xmlConfiguration = null;
				log.error(ex.ToString ());
				bReturnValue = false;
			}
			catch (FileNotFoundException ex)
			{
				xmlConfiguration = null;
				log.error(ex.ToString ());
				bReturnValue = false;
			}
			catch (DirectoryNotFoundException ex)
			{
				xmlConfiguration = null;
				log.error(ex.ToString ());
				bReturnValue = false;
			}
			
			return bReturnValue;
		}
		
		
		public String getStrSelectedLanguage()
		{
			String strValue = null;

			try
			{
				if (xmlConfiguration != null)
				{
					// The leading // matches a configuration element at any depth, and [1] takes
					// the first selectedLanguage child of it. With duplicated elements, the first
					// one wins. The default here is null, not a constant from Option.
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/selectedLanguage[1]");
					if (node != null)
					{
						// InnerText returns the text inside the CDATA section that save wraps
						// around each value.
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public bool getBAbsolutePathInCuesheet()
		{
			bool bValue = false;

			try
			{
				if (xmlConfiguration != null)
				{
					// This reader lowercases the text and treats anything other than "true" as
					// false. For example, "True" gives true, while "yes" or empty text gives
					// false. Only a missing element keeps the default of false.
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/absolutePathInCuesheet[1]");
					if (node != null)
					{
						// bool.ToString in save writes "True" or "False", so the comparison is
						// done on the lowercased text.
						if (node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
						else
						{
							bValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		
		public String getStrInputfileScheme()
		{
			// The default is used when no document is loaded or the inputfileScheme element is
			// missing. An element that is present but empty gives an empty string instead.
			String strValue = Option.CONST_STR_DEFAULT_INPUTFILE_SCHEME;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/inputfileScheme[1]");
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}


		public String getStrVersionXmlURL()
		{
			log.debug ("getStrVersionXmlURL of Optionfile called");
			// Same lookup as getStrInputfileScheme. An empty versionXmlURL element yields an empty
			// string, not the default URL.
			String strValue = Option.CONST_STR_DEFAULT_VERSION_XML_URL;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/versionXmlURL[1]");
					
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		public bool getBAutomaticallyCalculateTimeSpans()
		{
			log.debug ("getBAutomaticallyCalculateTimeSpans of Optionfile called");
			// The default is true, but as in getBAbsolutePathInCuesheet, any text other than
			// "true" in any letter case turns it false.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					// The element is named automaticallyCalculateTimes, which differs from this
					// method's name. save writes the same element name.
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/automaticallyCalculateTimes[1]");
					if (node != null)
					{
						if (node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
						else
						{
							bValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		public bool getBCheckForExistingAudiofile()
		{


			log.debug ("getBCheckForExistingAudiofile of Optionfile called");
			// The default of true applies only when the element or the document is absent. Any
			// present text other than "true" gives false.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/checkForExistingAudiofile[1]");
					if (node != null)
					{
						if (node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
						else
						{
							bValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		public int getIntWindowHeight()
		{
			log.debug ("getIntWindowHeight of Optionfile called");
			// int.Parse failures land in the catch below and leave the default. For example, "abc"
			// throws a FormatException and "99999999999" an OverflowException, and both return
			// CONST_INT_DEFAULT_WINDOW_HEIGHT. Negative numbers are accepted as they are.
			int intValue = Option.CONST_INT_DEFAULT_WINDOW_HEIGHT;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/windowHeight[1]");
					
					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public int getIntWindowWidth()
		{
			log.debug ("getIntWindowWidth of Optionfile called");
			// Same parse-or-default pattern as getIntWindowHeight. No range check is made against
			// any screen size.
			int intValue = Option.CONST_INT_DEFAULT_WINDOW_WIDTH;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/windowWidth[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public int getIntWindowX()
		{
			log.debug ("getIntWindowX of Optionfile called");
			// Negative coordinates parse normally, so a stored "-8" is returned as -8.
			int intValue = Option.CONST_INT_DEFAULT_WINDOW_X;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/windowX[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public int getIntWindowY()
		{
			log.debug ("getIntWindowY of Optionfile called");
			// Parse failures are logged and leave CONST_INT_DEFAULT_WINDOW_Y.
			int intValue = Option.CONST_INT_DEFAULT_WINDOW_Y;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/windowY[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public bool getBWindowMaximized()
		{
			log.debug ("getBWindowMaximized of Optionfile called");
			bool bValue = false;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/windowMaximized[1]");
					if (node != null)
					{
						// Equals on the lowercased text behaves the same as the == comparisons in
						// the other boolean readers.
						if (node.InnerText.ToLower().Equals("true"))
						{
							bValue = true;
						}
						else
						{
							bValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		public int getIntLastProjectCount()
		{
			log.debug ("getIntLastProjectCount of Optionfile called");
			// No range is enforced, so a stored 0 or a negative count is returned unchanged.
			int intValue = Option.CONST_INT_DEFAULT_LAST_PROJECT_COUNT;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/lastProjectCount[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public String getStrUpdateCheck()
		{
			log.debug ("getStrUpdateCheck of Optionfile called");
			// The text is returned verbatim with no check against any known set of values.
			String strValue = Option.CONST_STR_DEFAULT_UPDATE_CHECK;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/updateCheck[1]");

					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		public bool getBShowStatusbar()
		{
			log.debug ("getBShowStatusbar of Optionfile called");
			// Any text other than "true" in any letter case gives false. Only a missing element
			// keeps the default of true.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/showStatusbar[1]");
					if (node != null)
					{
						if (node.InnerText.ToLower().Equals("true"))
						{
							bValue = true;
						}
						else
						{
							bValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		public int getIntAutosaveTime()
		{
			log.debug ("getIntAutosaveTime of Optionsfile called");
			// The unit of the stored number is not interpreted here. It is parsed and returned as
			// it is, or replaced by the default on parse failure.
			int intValue = Option.CONST_INT_DEFAULT_AUTOSAVE_TIME;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/autosaveTime[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		public bool getBToolbarVisible()
		{
			log.debug ("getBToolbarVisible of Optionsfile called");
			// Unlike the readers above, this one changes the value only for exact "true" or
			// "false" after lowercasing, so unrecognised text such as "yes" keeps the default of
			// true.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/toolbarVisible[1]");
					if (node != null)
					{
						if(node.InnerText.ToLower() == "false")
						{
							bValue = false;
						}
						if(node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		public bool getBShowTimeSpansInCuesheetStyle()
		{
			log.debug ("getBShowTimeSpansInCuesheetStyle called");
			// Only "true" or "false" in any letter case change the result. Other text keeps true.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/showTimeSpansInCuesheetStyle[1]");
					if (node != null)
					{
						if(node.InnerText.ToLower() == "false")
						{
							bValue = false;
						}
						if(node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		
		
		
		public bool getBMediakeyboardHotkeyRecognition()
		{
			log.debug ("getBMediakeyboardHotkeyRecognition called");
			// Same two-value check as getBToolbarVisible, with a default of true for missing or
			// unrecognised text.
			bool bValue = true;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/mediakeyboardHotkeyRecognition[1]");
					if (node != null)
					{
						if(node.InnerText.ToLower() == "false")
						{
							bValue = false;
						}
						if(node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		
		public ProxySetting getProxySetting()
		{
			log.debug ("getProxySetting of Optionfile called");
			// The text must match an enum member name exactly, with letter case included, as
			// written by save through ProxySetting.ToString. For example, "manual_proxy" matches
			// none of the checks and leaves SYSTEM_DEFAULT_PROXY.
			ProxySetting enumProxySetting = ProxySetting.SYSTEM_DEFAULT_PROXY;
			
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxySetting[1]");
					if (node != null)
					{
						if(node.InnerText == "MANUAL_PROXY")
						{
							enumProxySetting = ProxySetting.MANUAL_PROXY;
						}
						if(node.InnerText == "SYSTEM_DEFAULT_PROXY")
						{
							enumProxySetting = ProxySetting.SYSTEM_DEFAULT_PROXY;
						}
						if(node.InnerText == "NO_PROXY")
						{
							enumProxySetting = ProxySetting.NO_PROXY;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return enumProxySetting;
		}
		
		
		public String getStrProxyAddress()
		{
			log.debug ("getStrProxyAddress of Optionfile called");
			// The proxy string readers default to an empty string rather than null, so a missing
			// element and an empty element look the same to callers.
			String strValue = "";
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyAddress[1]");
					
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public int getIntProxyPort()
		{
			log.debug ("getIntProxyPort of Optionsfile called");
			// A non-numeric port is logged and replaced by CONST_INT_DEFAULT_PROXY_PORT. The range
			// of valid port numbers is not checked.
			int intValue = Option.CONST_INT_DEFAULT_PROXY_PORT;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyPort[1]");

					if (node != null)
					{
						intValue = int.Parse(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return intValue;
		}
		
		
		public String getStrProxyBypass()
		{
			log.debug ("getStrProxyBypass of Optionfile called");
			// Read from the proxyBypass element, which save fills from Option.getStrProxyByPass.
			String strValue = "";
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyBypass[1]");
					
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public String getStrProxyUser()
		{
			log.debug ("getStrProxyUser of Optionfile called");
			// An empty string is returned when no document is loaded or the proxyUser element is
			// absent.
			String strValue = "";
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyUser[1]");
					
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public String getStrProxyPassword()
		{
			log.debug ("getStrProxyPassword of Optionfile called");
			// If decryption throws, the exception is logged and the empty default is returned, so
			// a stored value that cannot be decrypted looks the same as no password.
			String strValue = "";
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyPassword[1]");
					
					if (node != null)
					{
						// The stored text is what Cryptography.EncryptMessage produced in save.
						// Reading and writing both go through the same Cryptography singleton.
						strValue = Cryptography.getInstance().DecryptMessage(node.InnerText);
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public String getStrProxyDomain()
		{
			log.debug ("getStrProxyDomain of Optionfile called");
			// An empty string is returned when the proxyDomain element is missing.
			String strValue = "";
			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyDomain[1]");
					
					if (node != null)
					{
						strValue = node.InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return strValue;
		}
		
		
		public bool getBProxyNeedsAuthentication()
		{
			log.debug ("getBProxyNeedsAuthentication called");
			// Only "true" or "false" in any letter case change the default of false. Other text
			// keeps false.
			bool bValue = false;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/proxyNeedsAuthentication[1]");
					if (node != null)
					{
						if(node.InnerText.ToLower() == "false")
						{
							bValue = false;
						}
						if(node.InnerText.ToLower() == "true")
						{
							bValue = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return bValue;
		}
		
		
				
		/// <summary>
		/// Returns null when no document is loaded, but an empty array when a document is loaded
		/// and has no search entries. Callers have to handle both cases, and save does.
		/// </summary>
		public String[] getArrStrLastSearch()
		{
			log.debug ("getArrStrLastSearch called");
			String[] arrStrLastSearch = null;
			
			try
			{
				if (xmlConfiguration != null)
				{
					// Collects every search element under every latestSearch element, in document
					// order.
					XmlNodeList nodeList = xmlConfiguration.SelectNodes("//configuration/latestSearch" + "/search");

					// The array is sized from the node list, so the result holds exactly one entry
					// per matched element.
					arrStrLastSearch = new String[nodeList.Count];
					for (int counter = 0; counter < nodeList.Count; counter++)
					{
						arrStrLastSearch[counter] = nodeList.Item(counter).InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return arrStrLastSearch;
		}
		
		
		
		
		public String[] getArrStrLastReplace()
		{
			log.debug ("getArrStrLastReplace called");
			// Same null-versus-empty behaviour as getArrStrLastSearch, this time for the replace
			// entries.
			String[] arrStrLastReplace = null;

			try
			{
				if (xmlConfiguration != null)
				{
					XmlNodeList nodeList = xmlConfiguration.SelectNodes("//configuration/latestReplace" + "/replace");

					arrStrLastReplace = new String[nodeList.Count];
					for (int counter = 0; counter < nodeList.Count; counter++)
					{
						arrStrLastReplace[counter] = nodeList.Item(counter).InnerText;
					}
				}
			}
			catch (Exception ex)
			{
				log.error(ex.ToString());
			}
			
			return arrStrLastReplace;
		}




        /// <summary>
        /// A property rather than a get method, but with the same reading rule as
        /// getBToolbarVisible. The default is true, and only "true" or "false" change it.
        /// </summary>
        public bool SaveColumnWidthInsideOptions
        {
            get
            {
                log.debug("SaveColumnWidthInsideOptions.get called");
                bool bValue = true;

                try
                {
                    if (xmlConfiguration != null)
                    {
                        XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/saveColumnWidthInsideOptions[1]");
                        if (node != null)
                        {
                            if (node.InnerText.ToLower() == "false")
                            {
                                bValue = false;
                            }
                            if (node.InnerText.ToLower() == "true")
                            {
                                bValue = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.ToString());
                }

                return bValue;
            }
        }








        public Dictionary<string, int> ColumnWidths
        {
            get
            {
                // The built-in widths are filled in first, so every key here is present even when
                // nothing is loaded.
                Dictionary<string, int> columnWidths = new Dictionary<string, int>();
                columnWidths.Add("playing", 30);
                columnWidths.Add("number", 30);
                columnWidths.Add("artist", 250);
                columnWidths.Add("title", 250);
                columnWidths.Add("begin", 60);
                columnWidths.Add("end", 60);
                columnWidths.Add("length", 60);
                columnWidths.Add("icon", 30);

                try
                {
                    if (xmlConfiguration != null)
                    {
                        XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/columnWidths[1]");

                        // Each child element's name is used as the column key. A stored value
                        // overrides the built-in width, and an unknown name is added as a new
                        // column. Children are applied in order, so if one value fails to parse,
                        // the children before it keep their new widths and the rest keep the
                        // defaults. For example, artist=300 followed by title=x gives artist 300
                        // and title 250.
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            if (columnWidths.ContainsKey(child.Name))
                            {
                                columnWidths[child.Name] = int.Parse(child.InnerText);
                            }
                            else
                            {
                                columnWidths.Add(child.Name, int.Parse(child.InnerText));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.ToString());
                }

                return columnWidths;
            }
        }


        public float AudioVolume
        {
            get
            {
                // Starts from the default, which is returned when no document is loaded.
                float volume = Option.CONST_F_DEFAULT_AUDIO_VOLUME;
                try
                {
                    if (xmlConfiguration != null)
                    {
                        XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/audioVolume[1]");
                        // TryParse sets its out value to 0 on failure, so the default is restored
                        // afterwards. The text is parsed with the current culture, the same
                        // culture that float.ToString used in save.
                        if (!float.TryParse(node.InnerText, out volume))
                        {
                            volume = Option.CONST_F_DEFAULT_AUDIO_VOLUME;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.ToString());
                }

                return volume;
            }
        }




        public bool ExpertOptionsEnabled
        {
            get
            {
                // Only "true" or "false" in any letter case change the default of false.
                bool bValue = false;

                try
                {
                    if (xmlConfiguration != null)
                    {
                        XmlNode node = xmlConfiguration.SelectSingleNode("//configuration" + "/expertOptionsEnabled[1]");
                        if (node != null)
                        {
                            if (node.InnerText.ToLower() == "false")
                            {
                                bValue = false;
                            }
                            if (node.InnerText.ToLower() == "true")
                            {
                                bValue = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.error(ex.ToString());
                }

                return bValue;
            }
        }







        /// <summary>
        /// Returns false and logs when any step throws. Because the XML is built in memory first,
        /// any exception raised before WriteAllBytes leaves the existing file untouched.
        /// </summary>
        public bool save()
        {
            bool success = false;
            
            try
            {
                // The configuration folder is created first, since WriteAllBytes does not create
                // missing directories.
                if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(strOptionfilePath))))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strOptionfilePath)));
                }
                
                // written in memory first, so that a failing write leaves the file as it was
                MemoryStream msConfiguration = new MemoryStream();
                // Each value goes into a CDATA section, so characters such as < or & in names or
                // URLs need no escaping. The readers get them back through InnerText.
                XmlWriter writer = new XmlTextWriter(msConfiguration, System.Text.Encoding.UTF8);
                writer.WriteStartDocument();
                
                writer.WriteStartElement("configuration");
                
                writer.WriteStartElement("selectedLanguage");
                // The order of the elements only affects the file's layout. The readers find each
                // element by its name.
                writer.WriteCData(objOption.getStrSelectedLanguage());
                writer.WriteEndElement();

				writer.WriteStartElement("absolutePathInCuesheet");
				// Boolean values are written as "True" or "False" by bool.ToString, which is why
				// the readers lowercase before comparing.
				writer.WriteCData(objOption.getBSaveAudioFilenameAbsoluteInCuesheet().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("inputfileScheme");
				writer.WriteCData(objOption.getStrInputfileScheme());
				writer.WriteEndElement();
				
				writer.WriteStartElement("versionXmlURL");
				writer.WriteCData(objOption.getStrVersionXmlURL());
				writer.WriteEndElement();
				
				writer.WriteStartElement("automaticallyCalculateTimes");
				writer.WriteCData(objOption.getBAutomaticallyCalculateTimeSpans().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("checkForExistingAudiofile");
				writer.WriteCData(objOption.getBCheckForExistingAudiofile().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("lastProjectCount");
				writer.WriteCData(objOption.getIntLastProjectCount().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("updateCheck");
				writer.WriteCData(objOption.getStrUpdateCheck());
				writer.WriteEndElement();
				
				writer.WriteStartElement("windowWidth");
				writer.WriteCData(objOption.getIntWindowWidth().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("windowHeight");
				writer.WriteCData(objOption.getIntWindowHeight().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("windowX");
				writer.WriteCData(objOption.getIntWindowX().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("windowY");
				writer.WriteCData(objOption.getIntWindowY().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("windowMaximized");
				writer.WriteCData(objOption.getBWindowMaximized().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("showStatusbar");
				writer.WriteCData(objOption.getBShowStatusbar().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("autosaveTime");
				writer.WriteCData(objOption.getIntAutosaveTime().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("toolbarVisible");
				writer.WriteCData(objOption.getBToolbarVisible().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("showTimeSpansInCuesheetStyle");
				writer.WriteCData(objOption.getBShowTimeSpansInCuesheetStyle().ToString());
				writer.WriteEndElement();
				
				
				
				writer.WriteStartElement("mediakeyboardHotkeyRecognition");
				writer.WriteCData(objOption.getBMediakeyboardHotkeyRecognition().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxySetting");
				// Writes the enum member name, which getProxySetting matches exactly.
				writer.WriteCData(objOption.getProxySetting().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyAddress");
				writer.WriteCData(objOption.getStrProxyAddress());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyPort");
				writer.WriteCData(objOption.getIntProxyPort().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyBypass");
				writer.WriteCData(objOption.getStrProxyByPass());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyUser");
				writer.WriteCData(objOption.getStrProxyUser());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyPassword");
				// The password is encrypted before it is written, and getStrProxyPassword decrypts
				// it with the same Cryptography instance.
				writer.WriteCData(Cryptography.getInstance().EncryptMessage(objOption.getStrProxyPassword()));
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyDomain");
				writer.WriteCData(objOption.getStrProxyDomain());
				writer.WriteEndElement();
				
				writer.WriteStartElement("proxyNeedsAuthentication");
				writer.WriteCData(objOption.getBProxyNeedsAuthentication().ToString());
				writer.WriteEndElement();
				
				writer.WriteStartElement("audioVolume");
				// float.ToString uses the current culture, so the decimal separator in the file
				// follows that culture.
				writer.WriteCData(objOption.AudioVolume.ToString());
				writer.WriteEndElement();

                writer.WriteStartElement("expertOptionsEnabled");
                writer.WriteCData(objOption.ExpertOptionsEnabled.ToString());
                writer.WriteEndElement();
				
				
				writer.WriteStartElement("latestSearch");
				String[] arrStrLatestSearch = objOption.getArrStrLastSearch();
				// A null array still produces an empty latestSearch element, so
				// getArrStrLastSearch then returns an empty array rather than null.
				if (arrStrLatestSearch != null)
				{
					foreach (string strSearch in arrStrLatestSearch)
					{
						writer.WriteStartElement("search");
						writer.WriteCData(strSearch);
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
				
				writer.WriteStartElement("latestReplace");
				String[] arrStrLatestReplace = objOption.getArrStrLastReplace();
				// Same handling as latestSearch. A null array gives an empty latestReplace
				// element.
				if (arrStrLatestReplace != null)
				{
					foreach (string strReplace in arrStrLatestReplace)
					{
						writer.WriteStartElement("replace");
						writer.WriteCData(strReplace);
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();

                writer.WriteStartElement("saveColumnWidthInsideOptions");
                writer.WriteCData(objOption.SaveColumnWidthInsideOptions.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("columnWidths");
                // Every column key becomes an element name, and ColumnWidths reads those names
                // back as keys. A key that is not a valid XML name makes the writer throw, and the
                // save fails without touching the file.
                foreach (KeyValuePair<string, int> columnWidth in objOption.ColumnWidths)
                {
                    writer.WriteStartElement(columnWidth.Key);
                    writer.WriteCData(columnWidth.Value.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

				// Closes the configuration root opened at the start, after all the settings have
				// been written.
				writer.WriteFullEndElement();
				
                writer.WriteEndDocument();
                // Closing flushes the writer into the memory stream. Without it, ToArray could
                // miss the buffered end of the document.
                writer.Close();
                // WriteAllBytes replaces the whole file in one call, overwriting any elements that
                // this method does not write.
                File.WriteAllBytes(Path.GetFullPath(strOptionfilePath), msConfiguration.ToArray());

                success = true;

            }
            catch (Exception ex)
			{
				log.error(ex.ToString());
				success = false;
			}
         
            return success;
        }
	}
}
