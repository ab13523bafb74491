/*
 * Holds the application's settings in one object. The constructor creates an Optionfile, giving it
 * this instance, and asks it to load stored configuration. On success it copies every value out of
 * the Optionfile; on failure it takes the CONST_ defaults. Most members are plain getters and
 * setters, but some setters normalise or reject input: language, input file scheme, recent-project
 * count, update interval and the search/replace histories. An attached OptionWindow gets a
 * back-reference to this object. resetOptions restores most defaults through the same setters and
 * then applies the default geometry to the main window reached through Program.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Globalization;
using Gtk;
using Mono.Unix;

using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor
{
/// <summary>
/// Option with all available settings
/// </summary>
	public class Option
	{
		/// <summary>
		/// One logger shared by all instances, tagged with this class as the declaring type.
		/// </summary>
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);

		public const bool CONST_B_SAVE_AUDIOFILENAME_ABSOLUTE_IN_CUESHEET = false;
		/// <summary>
		/// A null language means "follow the system language": setSelectedLanguage maps null, blank
		/// or "system" input to this value, and getSelectedLanguage reports it as code 0.
		/// </summary>
		public const string CONST_STR_DEFAULT_LANGUAGE = null;
		/// <summary>
		/// Default scheme with artist, title and end placeholders; between title and end sits a
		/// regular-expression fragment matching one or more tab characters.
		/// </summary>
		public const string CONST_STR_DEFAULT_INPUTFILE_SCHEME = "%artist% - %title%" + @"[\t]{1,}" + "%end%";
		public const string CONST_STR_DEFAULT_VERSION_XML_URL = "http://updates.example/version.xml";
		public const bool CONST_B_AUTOMATICALLY_CALCULATE_TIMESPANS = true;
		public const bool CONST_B_CHECK_FOR_EXISTING_AUDIOFILE = true;
		public const int CONST_INT_DEFAULT_WINDOW_HEIGHT = 600;
		public const int CONST_INT_DEFAULT_WINDOW_WIDTH = 800;
		public const int CONST_INT_DEFAULT_WINDOW_X = -1;
		public const int CONST_INT_DEFAULT_WINDOW_Y = -1;
		public const bool CONST_B_DEFAULT_WINDOW_MAXIMIZED = false;
		/// <summary>
		/// Upper bound enforced by setIntLastProjectCount; a larger value is refused and a message
		/// is shown instead.
		/// </summary>
		public const int CONST_INT_MAX_LAST_PROJECT_COUNT = 25;
		public const int CONST_INT_DEFAULT_LAST_PROJECT_COUNT = 5;
		public const bool CONST_B_DEFAULT_SHOW_STATUSBAR = true;
		public const int CONST_INT_DEFAULT_AUTOSAVE_TIME = 5;
		public const bool CONST_B_DEFAULT_TOOLBAR_VISIBLE = true;
		public const bool CONST_B_DEFAULT_SHOW_TIMESPANS_IN_CUESHEET_STYLE = true;
		public const bool CONST_B_DEFAULT_MEDIAKEYBOARD_HOTKEY_RECOGNITION = true;
		public const ProxySetting CONST_PROXY_SETTING_DEFAULT_PROXY_PROPERTY = ProxySetting.SYSTEM_DEFAULT_PROXY;
		public const string CONST_STR_DEFAULT_PROXY_ADDRESS = "";
		public const int CONST_INT_DEFAULT_PROXY_PORT = -1;
		public const string CONST_STR_DEFAULT_PROXY_BYPASS = "";
		public const string CONST_STR_DEFAULT_PROXY_USERNAME = "";
		public const string CONST_STR_DEFAULT_PROXY_PASSWORD = "";
		public const string CONST_STR_DEFAULT_PROXY_DOMAIN = "";
		public const bool CONST_B_DEFAULT_PROXY_NEEDS_AUTHENTICATION = false;
		/// <summary>
		/// Both histories start as null rather than as empty arrays; addArrStrLastSearch and
		/// addArrStrLastReplace create the array on the first entry.
		/// </summary>
		public const string[] CONST_ARR_STR_LAST_SEARCH = null;
		public const string[] CONST_ARR_STR_LAST_REPLACE = null;
		/// <summary>
		/// Shared cap for both the search and the replace history; once it is reached the oldest
		/// entry is dropped for each new one.
		/// </summary>
		public const int CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE = 20;
		public const bool CONST_B_DEFAULT_SAVE_COLUMN_WIDTH_INSIDE_OPTIONS = true;
		public const float CONST_F_DEFAULT_AUDIO_VOLUME = 100f;
		public const bool CONST_B_DEFAULT_EXPERT_OPTIONS_ENABLED = false;
		
		/// <summary>
		/// Integer form of the default update interval: setUpdateCheck maps 0 to EVERY_START, the
		/// same value as CONST_STR_DEFAULT_UPDATE_CHECK, so the two constants must stay in step.
		/// </summary>
		public const int CONST_INT_DEFAULT_UPDATE_CHECK = 0;
		public const string CONST_STR_DEFAULT_UPDATE_CHECK = "EVERY_START";
		public const string CONST_STR_UPDATE_CHECK_EVERY_START = "EVERY_START";
		public const string CONST_STR_UPDATE_CHECK_EVERY_DAY = "EVERY_DAY";
		public const string CONST_STR_UPDATE_CHECK_EVERY_WEEK = "EVERY_WEEK";
		public const string CONST_STR_UPDATE_CHECK_EVERY_MONTH = "EVERY_MONTH";
		public const string CONST_STR_UPDATE_CHECK_EVERY_YEAR = "EVERY_YEAR";
		public const string CONST_STR_UPDATE_CHECK_NEVER = "NEVER";

		/// <summary>
		/// Scheme placeholders; setStrInputfileScheme checks only artist, title, begin, end and
		/// position for duplicates.
		/// </summary>
		public const string CONST_STR_SCHEME_ARTIST = "%artist%";
		public const string CONST_STR_SCHEME_TITLE = "%title%";
		public const string CONST_STR_SCHEME_BEGIN = "%begin%";
		public const string CONST_STR_SCHEME_END = "%end%";
		public const string CONST_STR_SCHEME_POSITION = "%position%";
		public const string CONST_STR_SCHEME_LENGTH = "%length%";
		public const string CONST_STR_SCHEME_PREGAP = "%pregap%";
		public const string CONST_STR_SCHEME_ISRC = "%isrc%";
		public const string CONST_STR_SCHEME_FLAGS = "%flags%";

		/// <summary>
		/// Culture names whose numeric codes getSelectedLanguage returns; any other stored culture
		/// yields -1 there.
		/// </summary>
		public const string CONST_STR_LANGUAGE_GERMAN = "de-DE";
		public const string CONST_STR_LANGUAGE_ENGLISH = "en-US";
		public const int CONST_INT_LANGUAGECODE_ENGLISH = 1;
		public const int CONST_INT_LANGUAGECODE_GERMAN = 2;

		/// <summary>
		/// Created once in the constructor and handed out by getObjOptionfile; the constructor's
		/// load result decides where every field comes from.
		/// </summary>
		private Optionfile objOptionfile;
		/// <summary>
		/// Stays null until setObjOptionswindow is called with a non-null window.
		/// </summary>
		private OptionWindow objOptionswindow;

		private bool bSaveAudioFilenameAbsoluteInCuesheet;
		/// <summary>
		/// Either null (system language) or a culture name such as "de-DE", as left by
		/// setSelectedLanguage.
		/// </summary>
		private string strSelectedLanguage;
		private string strInputfileScheme;
		private string strVersionXmlURL;
		private bool bAutomaticallyCalculateTimeSpans;
		private bool bCheckForExistingAudiofile;
		private int intWindowHeight;
		private int intWindowWidth;
		private int intWindowX;
		private int intWindowY;
		private bool bWindowMaximized;
		private int intLastProjectCount;
		/// <summary>
		/// Holds one of the CONST_STR_UPDATE_CHECK_ values, set through setUpdateCheck from an
		/// index 0 to 5.
		/// </summary>
		private string strUpdateCheck;
		private bool bShowStatusbar;
		private int intAutosaveTime;
		private bool bToolbarVisible;
		private bool bShowTimeSpansInCuesheetStyle;
		private bool bMediakeyboardHotkeyRecognition;
		
		private ProxySetting psProxyProperty;
		private string strProxyAddress;
		private int intProxyPort;
		private string strProxyBypass;
		private string strProxyUser;
		private string strProxyPassword;
		private string strProxyDomain;
		private bool bProxyNeedsAuthentication;
		
		/// <summary>
		/// Histories ordered oldest first; new entries are appended at the end.
		/// </summary>
		private string[] arrStrLastSearch;
		private string[] arrStrLastReplace;
		private bool bSaveColumnWidthInsideOptions;
		/// <summary>
		/// Column width per column name; the defaults fill eight keys from "playing" to "icon".
		/// </summary>
		private Dictionary<string,int> dColumnWidths;
		
		private float fAudioVolume;
		private bool bExpertOptionsEnabled;
		
		/// <summary>
		/// Either every field comes from the loaded Optionfile or every field comes from the
		/// constants; there is no per-field fallback.
		/// </summary>
		public Option()
		{
			// The Optionfile receives this instance before any field has been assigned, so at that
			// point every field still holds its type default.
			objOptionfile = new Optionfile(this);
			if(objOptionfile.loadConfiguration())
			{
				// The stored language goes through setSelectedLanguage rather than direct
				// assignment. A saved "system" or display string like "English (en-US)" is
				// normalised the same way as user input.
				setSelectedLanguage(objOptionfile.getStrSelectedLanguage());
				bSaveAudioFilenameAbsoluteInCuesheet = objOptionfile.getBAbsolutePathInCuesheet();
				strInputfileScheme = objOptionfile.getStrInputfileScheme();
				strVersionXmlURL = objOptionfile.getStrVersionXmlURL();
				bAutomaticallyCalculateTimeSpans = objOptionfile.getBAutomaticallyCalculateTimeSpans();
				bCheckForExistingAudiofile = objOptionfile.getBCheckForExistingAudiofile();
				intWindowHeight = objOptionfile.getIntWindowHeight();
				intWindowWidth = objOptionfile.getIntWindowWidth();
				intWindowX = objOptionfile.getIntWindowX();
				intWindowY = objOptionfile.getIntWindowY();
				bWindowMaximized = objOptionfile.getBWindowMaximized();
				intLastProjectCount = objOptionfile.getIntLastProjectCount();
				strUpdateCheck = objOptionfile.getStrUpdateCheck();
				bShowStatusbar = objOptionfile.getBShowStatusbar();
				intAutosaveTime = objOptionfile.getIntAutosaveTime();
				bToolbarVisible = objOptionfile.getBToolbarVisible();
				bShowTimeSpansInCuesheetStyle = objOptionfile.getBShowTimeSpansInCuesheetStyle();
				bMediakeyboardHotkeyRecognition = objOptionfile.getBMediakeyboardHotkeyRecognition();
				
				psProxyProperty = objOptionfile.getProxySetting();
				strProxyAddress = objOptionfile.getStrProxyAddress();
				intProxyPort = objOptionfile.getIntProxyPort();
				strProxyBypass = objOptionfile.getStrProxyBypass();
				strProxyUser = objOptionfile.getStrProxyUser();
				strProxyPassword = objOptionfile.getStrProxyPassword();
				strProxyDomain = objOptionfile.getStrProxyDomain();
				bProxyNeedsAuthentication = objOptionfile.getBProxyNeedsAuthentication();
				
				arrStrLastSearch = objOptionfile.getArrStrLastSearch();
				arrStrLastReplace = objOptionfile.getArrStrLastReplace();
				bSaveColumnWidthInsideOptions = objOptionfile.SaveColumnWidthInsideOptions;
				dColumnWidths = objOptionfile.ColumnWidths;
				
				fAudioVolume = objOptionfile.AudioVolume;
				bExpertOptionsEnabled = objOptionfile.ExpertOptionsEnabled;
			}
			else
			{
				bSaveAudioFilenameAbsoluteInCuesheet = CONST_B_SAVE_AUDIOFILENAME_ABSOLUTE_IN_CUESHEET;
				strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
				strInputfileScheme = CONST_STR_DEFAULT_INPUTFILE_SCHEME;
				strVersionXmlURL = CONST_STR_DEFAULT_VERSION_XML_URL;
				bAutomaticallyCalculateTimeSpans = CONST_B_AUTOMATICALLY_CALCULATE_TIMESPANS;
				bCheckForExistingAudiofile = CONST_B_CHECK_FOR_EXISTING_AUDIOFILE;
				intWindowHeight = CONST_INT_DEFAULT_WINDOW_HEIGHT;
				intWindowWidth = CONST_INT_DEFAULT_WINDOW_WIDTH;
				intWindowX = CONST_INT_DEFAULT_WINDOW_X;
				intWindowY = CONST_INT_DEFAULT_WINDOW_Y;
				bWindowMaximized = CONST_B_DEFAULT_WINDOW_MAXIMIZED;
				intLastProjectCount = CONST_INT_DEFAULT_LAST_PROJECT_COUNT;
				strUpdateCheck = CONST_STR_DEFAULT_UPDATE_CHECK;
				bShowStatusbar = CONST_B_DEFAULT_SHOW_STATUSBAR;
				intAutosaveTime = CONST_INT_DEFAULT_AUTOSAVE_TIME;
				bToolbarVisible = CONST_B_DEFAULT_TOOLBAR_VISIBLE;
				bShowTimeSpansInCuesheetStyle = CONST_B_DEFAULT_SHOW_TIMESPANS_IN_CUESHEET_STYLE;
				bMediakeyboardHotkeyRecognition = CONST_B_DEFAULT_MEDIAKEYBOARD_HOTKEY_RECOGNITION;
				
				psProxyProperty = CONST_PROXY_SETTING_DEFAULT_PROXY_PROPERTY;
				strProxyAddress = CONST_STR_DEFAULT_PROXY_ADDRESS;
				intProxyPort = CONST_INT_DEFAULT_PROXY_PORT;
				strProxyBypass = CONST_STR_DEFAULT_PROXY_BYPASS;
				strProxyUser = CONST_STR_DEFAULT_PROXY_USERNAME;
				strProxyPassword = CONST_STR_DEFAULT_PROXY_PASSWORD;
				strProxyDomain = CONST_STR_DEFAULT_PROXY_DOMAIN;
				bProxyNeedsAuthentication = CONST_B_DEFAULT_PROXY_NEEDS_AUTHENTICATION;
				
				arrStrLastSearch = CONST_ARR_STR_LAST_SEARCH;
				arrStrLastReplace = CONST_ARR_STR_LAST_REPLACE;
				bSaveColumnWidthInsideOptions = CONST_B_DEFAULT_SAVE_COLUMN_WIDTH_INSIDE_OPTIONS;
				// Default pixel widths: 30 for the narrow playing, number and icon columns, 250
				// for artist and title, and 60 for each time column.
				dColumnWidths = new Dictionary<string, int>();
				dColumnWidths.Add("playing", 30);
				dColumnWidths.Add("number", 30);
				dColumnWidths.Add("artist", 250);
				dColumnWidths.Add("title", 250);
				dColumnWidths.Add("begin", 60);
				dColumnWidths.Add("end", 60);
				dColumnWidths.Add("length", 60);
				dColumnWidths.Add("icon", 30);
				
				fAudioVolume = CONST_F_DEFAULT_AUDIO_VOLUME;
				bExpertOptionsEnabled = CONST_B_DEFAULT_EXPERT_OPTIONS_ENABLED;
			}
		}

		/// <summary>
		/// Saves an OptionWindow
		/// </summary>
		/// <param name="_objOptionswindow">
		/// The OptionWindow to save
		/// </param>
		public void setObjOptionswindow(OptionWindow _objOptionswindow)
		{
			// Ignores a null window, leaving any previously attached window in place.
			log.debug("setObjOptionswindow of Option with " + _objOptionswindow);
			try
			{
				if(_objOptionswindow != null)
				{
					objOptionswindow = _objOptionswindow;
					// Back-link so the window can read and write this object; assigning the field
					// first means getObjOptionswindow already returns the new window if
					// setObjOption throws.
					objOptionswindow.setObjOption(this);
				}
			}
			catch(Exception ex)
			{
				// Any exception from the window is logged and swallowed, so callers never see a
				// failure here.
				log.error(ex.ToString());
			}
		}

		/// <summary>
		/// Returns the settingsdialog
		/// </summary>
		/// <returns>
		/// The settingsdialog
		/// </returns>
		public OptionWindow getObjOptionswindow()
		{
			return objOptionswindow;
		}

		/// <summary>
		/// Sets the bool deciding, whether audiofile have to be saved with absolute paths or not.
		/// </summary>
		/// <param name="_bSaveAudioFilenameAbsoluteInCuesheet">
		/// The bool, which the settings will be set to
		/// </param>
		public void setBSaveAudioFilenameAbsoluteInCuesheet(bool _bSaveAudioFilenameAbsoluteInCuesheet)
		{
			bSaveAudioFilenameAbsoluteInCuesheet = _bSaveAudioFilenameAbsoluteInCuesheet;
		}

		/// <summary>
		/// Returns the currently bSaveAudioFilenameAbsoluteInCuesheet set
		/// </summary>
		/// <returns>
		/// The current bSaveAudioFilenameAbsoluteInCuesheet as bool
		/// </returns>
		public bool getBSaveAudioFilenameAbsoluteInCuesheet()
		{
			return bSaveAudioFilenameAbsoluteInCuesheet;
		}

		/// <summary>
		/// Gets all available languages
		/// </summary>
		/// <returns>
		/// All available languages
		/// </returns>
		public string[] getAvailableLanguages()
		{
			// Builds display names from the subfolders of "locale" next to the running assembly;
			// the array is in the order Directory.GetDirectories returns.
			log.debug("getAvailableLanguages called");
			string[] avalaibleLanguages = null;
			// The path is resolved relative to the executing assembly's location, not the current
			// working directory.
			string [] directories = Directory.GetDirectories(Path.GetFullPath(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "/locale"));
			if(directories != null)
			{
				avalaibleLanguages = new string[directories.Length];
				for(int i=0; i<directories.Length; i++)
				{
					// The last path segment is the folder name, e.g. "de" for ".../locale/de".
					string[] splitArr = directories[i].Split(System.IO.Path.DirectorySeparatorChar);
					switch(splitArr[splitArr.Length-1])
					{
						case "de":
							// Known folders become a localised label with the culture name in
							// parentheses. setSelectedLanguage extracts the text between the
							// brackets, so the chosen entry can be passed back unchanged.
							avalaibleLanguages[i] = Catalog.GetString("German (de-DE)");
							break;
						case "en":
							avalaibleLanguages[i] = Catalog.GetString("English (en-US)");
							break;
						default:
							// Unknown folders are listed by their bare name. For "fr", passing it
							// to setSelectedLanguage builds a neutral culture, which is stored as
							// the system default (null).
							avalaibleLanguages[i] = directories[i].Substring(directories[i].LastIndexOf(Path.DirectorySeparatorChar) + 1);
							break;
					}
				}
			}
			return avalaibleLanguages;
		}

		/// <summary>
		/// Gets the currently selected language
		/// </summary>
		/// <returns>
		/// A string with this format: language_ISO-Country-Code, Example: en-US (english from United States) or de-DE (german from germany)
		/// </returns>
		public string getStrSelectedLanguage()
		{
			// Besides returning the value, this may change it: a stored neutral culture is
			// replaced by the system default before returning.
			log.debug("getStrSelectedLanguage called");
			if(strSelectedLanguage != null)
			{
				CultureInfo cultureInfo = null;
				// Blank or whitespace-only names skip the culture lookup and are returned as they
				// are.
				if(strSelectedLanguage.Trim() != "")
				{
					cultureInfo = new CultureInfo(strSelectedLanguage);
				}
				try
				{
					if(cultureInfo != null)
					{
						// Only specific cultures such as "de-DE" are kept; a neutral one such as
						// "de" falls back to the system default.
						if(cultureInfo.IsNeutralCulture)
						{
							strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
						}
					}
				}
				catch(System.NotSupportedException ex)
				{
					log.warning(ex.Message);
					strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
				}
			}
			return strSelectedLanguage;
		}

		/// <summary>
		/// Maps the stored language to a numeric code: 0 for null or blank (system), 1 for "en-US",
		/// 2 for "de-DE", and -1 for any other name.
		/// </summary>
		public int getSelectedLanguage()
		{
			int i = -1;
			if(strSelectedLanguage != null)
			{
				if(strSelectedLanguage.Trim() != "")
				{
					// An exact, case-sensitive match is required; "de-de" does not hit the German
					// case and yields -1.
					switch(strSelectedLanguage)
					{
						case CONST_STR_LANGUAGE_GERMAN:
							i = CONST_INT_LANGUAGECODE_GERMAN;
							break;
						case CONST_STR_LANGUAGE_ENGLISH:
							i = CONST_INT_LANGUAGECODE_ENGLISH;
							break;
					}
				}
				else
				{
					i = 0; // system defaults
				}
			}
			else
			{
				i = 0; // system defaults
			}
			return i;
		}

		/// <summary>
		/// Sets the currently used language
		/// </summary>
		/// <param name="_language">
		/// Can be either null, which equals the system-wide set language, or a concrete one. E.g. en-US is english from United states, and de-DE is german from Germany
		/// </param>
		public void setSelectedLanguage(string _language)
		{
			// Accepts null, any text containing "system" (case-insensitive), a display string with
			// the culture name in parentheses, or a plain culture name.
			log.debug("setSelectedLanguage called with " + _language);
			if(_language == null || _language.ToLower().Contains("system") || _language.Trim() == "")
			{
				strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
			}
			else
			{
				if(_language.Contains("(") && _language.Contains(")"))
				{
					// Second example: in "German (de-DE)" the "(" is at index 7 and ")" at 13, so
					// the substring starts at 8 with length 5, giving "de-DE". This branch does
					// not check the extracted name against CultureInfo.
					strSelectedLanguage = _language.Substring(_language.IndexOf("(")+1, _language.LastIndexOf(")") - _language.IndexOf("(") - 1); //Example: "English (en-US)" to "en-US"
				}
				else
				{
					// A plain name is checked through CultureInfo so that only specific cultures
					// are stored; "en" becomes null while "en-US" is kept.
					CultureInfo cultureInfo = new CultureInfo(_language);
					try
					{
						if(cultureInfo.IsNeutralCulture)
						{
							strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
						}
						else
						{
							strSelectedLanguage = _language;
						}
					}
					catch(System.NotSupportedException ex)
					{
						log.warning(ex.Message);
						strSelectedLanguage = CONST_STR_DEFAULT_LANGUAGE;
					}
				}
			}
		}

		/// <summary>
		/// Sets the used input filname scheme
		/// </summary>
		/// <param name="_strInputfileScheme">
		/// A scheme containing at least the following: "%artist%", "%title%", "%begin%", "%end%",  "%position%"
		/// </param>
		public void setStrInputfileScheme(string _strInputfileScheme)
		{
			log.debug("setObjOptionswindow of Option called with " + _strInputfileScheme);
			try
			{
				if(_strInputfileScheme != null)
				{
					// Each flag stays true unless its placeholder occurs more than once.
					bool firstOcccurenceArtist, firstOcccurenceTitle, firstOcccurenceBegin, firstOcccurenceEnd, firstOcccurencePosition;
					firstOcccurenceArtist = firstOcccurenceTitle = firstOcccurenceBegin = firstOcccurenceEnd = firstOcccurencePosition = true;
					
					if(_strInputfileScheme.Contains(CONST_STR_SCHEME_ARTIST))
					{
						// A placeholder occurs exactly once when its first and last index
						// coincide; for "%artist% - %title% - %artist%" they differ, so artist is
						// flagged.
						if(!(_strInputfileScheme.IndexOf(CONST_STR_SCHEME_ARTIST) == _strInputfileScheme.LastIndexOf(CONST_STR_SCHEME_ARTIST)))
						{
							firstOcccurenceArtist = false;
						}
					}

					if(_strInputfileScheme.Contains(CONST_STR_SCHEME_TITLE))
					{
						if(!(_strInputfileScheme.IndexOf(CONST_STR_SCHEME_TITLE) == _strInputfileScheme.LastIndexOf(CONST_STR_SCHEME_TITLE)))
						{
							firstOcccurenceTitle = false;
						}
					}

					if(_strInputfileScheme.Contains(CONST_STR_SCHEME_BEGIN))
					{
						if(!(_strInputfileScheme.IndexOf(CONST_STR_SCHEME_BEGIN) == _strInputfileScheme.LastIndexOf(CONST_STR_SCHEME_BEGIN)))
						{
							firstOcccurenceBegin = false;
						}
					}

					if(_strInputfileScheme.Contains(CONST_STR_SCHEME_END))
					{
						if(!(_strInputfileScheme.IndexOf(CONST_STR_SCHEME_END) == _strInputfileScheme.LastIndexOf(CONST_STR_SCHEME_END)))
						{
							firstOcccurenceEnd = false;
						}
					}

					if(_strInputfileScheme.Contains(CONST_STR_SCHEME_POSITION))
					{
						if(!(_strInputfileScheme.IndexOf(CONST_STR_SCHEME_POSITION) == _strInputfileScheme.LastIndexOf(CONST_STR_SCHEME_POSITION)))
						{
							firstOcccurencePosition = false;
						}
					}
					// The scheme is stored only if none of the five placeholders is duplicated.
					// Missing placeholders are accepted, and a rejected scheme leaves the previous
					// one in place.
					if(firstOcccurenceArtist && firstOcccurenceTitle && firstOcccurenceBegin && firstOcccurenceEnd && firstOcccurencePosition)
					{
						strInputfileScheme = _strInputfileScheme;
					}
					else
					{
						log.info("Rejected to set strInputfileScheme");
					}
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged and swallowed; the stored scheme stays unchanged.
				log.error(ex.ToString());
			}
		}

		/// <summary>
		/// Check, whether the URL returns a version.xml file
		/// </summary>
		/// <param name="_strVersionXmlURL">
		/// The URL to check
		/// </param>
		/// <returns>
		/// True, if URL returns valid version.xml
		/// </returns>
		public bool checkVersionXmlURL(string _strVersionXmlURL)
		{
			// Reads the document at the URL and returns true only if it contains a non-empty
			// "version" element and a non-empty "url" element; the stored URL is not changed here.
			log.debug("checkVersionXmlURL called with " + _strVersionXmlURL);
			bool correct = false;
			if(_strVersionXmlURL != null)
			{
				XmlTextReader versionXml = null;
				try
				{
					//Version-XML of the URL
					string name = "";
					bool versionFound = false;
					bool urlFound = false;
					
					// XmlTextReader given a URL string fetches and parses that resource itself, so
					// an unreachable address or malformed XML throws and ends in the catch block
					// with false.
					versionXml = new XmlTextReader(_strVersionXmlURL);
					// Document type declarations are skipped instead of processed.
					versionXml.DtdProcessing = DtdProcessing.Ignore;
					versionXml.MoveToContent();
					
					while (versionXml.Read())
					{
					    if (versionXml.NodeType == XmlNodeType.Element)
					    {
					        // Remembers the most recent element name so that the following text
					        // node can be attributed to it.
					        name = versionXml.Name;
					    }
					    else
					    {
					        // Only text nodes with content count; an empty element such as
					        // <version/> sets no flag.
					        if((versionXml.NodeType == XmlNodeType.Text) && (versionXml.HasValue))
					        {
								switch(name)
								{
									case "version":
										log.debug("Version online found = " + versionXml.Value);
										versionFound = true;
										break;
									case "url":
										log.debug("Url online found = " + versionXml.Value);
										urlFound = true;
										break;
								}
					        }
					    }
					}
					
					// Both elements must have been seen; their order in the document does not
					// matter.
					if(urlFound && versionFound)
					{
						correct = true;
					}
				}
				catch(Exception ex)
				{
					log.error(ex.ToString());
				}
				finally
				{
					// The reader is closed even after an exception; it is null only if its
					// construction failed.
					if(versionXml != null)
					{
						versionXml.Close();
					}
				}
			}
			return correct;
		}

		/// <summary>
		/// Sets the URL, which has to return the version.xml
		/// </summary>
		/// <param name="_strVersionXmlURL">
		/// The URL
		/// </param>
		public void setStrVersionXmlURL(string _strVersionXmlURL)
		{
			log.debug("setStrVersionXmlURL called with " + _strVersionXmlURL);
			// Null is ignored, but the URL is not validated; callers can use checkVersionXmlURL
			// first.
			if(_strVersionXmlURL != null)
			{
				strVersionXmlURL = _strVersionXmlURL;
			}
		}

		/// <summary>
		/// Sets, whether timespans have to be calculated if possible or not
		/// </summary>
		/// <param name="_bAutomaticallyCalculateTimeSpans">
		/// Bool
		/// </param>
		public void setBAutomaticallyCalculateTimeSpans(bool _bAutomaticallyCalculateTimeSpans)
		{
			log.debug("setBAutomaticallyCalculateTimeSpans from Option called with " + _bAutomaticallyCalculateTimeSpans);
			bAutomaticallyCalculateTimeSpans = _bAutomaticallyCalculateTimeSpans;
		}

		/// <summary>
		/// Gets the used inputfile scheme
		/// </summary>
		/// <returns>
		/// The inputfile scheme as string.
		/// </returns>
		public string getStrInputfileScheme()
		{
			return strInputfileScheme;
		}

		/// <summary>
		/// Gets the used optionfile to write to
		/// </summary>
		/// <returns>
		/// The optionfile to write to
		/// </returns>
		public Optionfile getObjOptionfile()
		{
			return objOptionfile;
		}

		/// <summary>
		/// Gets the URL of the current version.xml
		/// </summary>
		/// <returns>
		/// The URL of the current version.xml
		/// </returns>
		public string getStrVersionXmlURL()
		{
			return strVersionXmlURL;
		}

		/// <summary>
		/// Gets the bool deciding, whether timespans have to be calculated automatically or not.
		/// </summary>
		/// <returns>
		/// A bool
		/// </returns>
		public bool getBAutomaticallyCalculateTimeSpans()
		{
			return bAutomaticallyCalculateTimeSpans;
		}

		/// <summary>
		/// Sets the bool, deciding whether, audiofiles should be checked for existence or not.
		/// </summary>
		/// <param name="_bCheckForExistingAudiofile">
		/// The respective bool
		/// </param>
		public void setBCheckForExistingAudiofile(bool _bCheckForExistingAudiofile)
		{
			log.debug("setBCheckForExistingAudiofile from Option called with " + _bCheckForExistingAudiofile);
			bCheckForExistingAudiofile = _bCheckForExistingAudiofile;
		}

		/// <summary>
		/// Gets the bool currently set deciding, whether audiofiles should be checked for existence or not
		/// </summary>
		/// <returns>
		/// currently set bool
		/// </returns>
		public bool getBCheckForExistingAudiofile()
		{
			log.debug("getBCheckForExistingAudiofile of Option called");
			return bCheckForExistingAudiofile;
		}
		
		/// <summary>
		/// Sets the window's height
		/// </summary>
		/// <param name="_intWindowHeight">
		/// Window-height as int
		/// </param>
		public void setIntWindowHeight(int _intWindowHeight)
		{
			log.debug("setIntWindowHeight of Option called with " + _intWindowHeight);
			intWindowHeight = _intWindowHeight;
		}

		/// <summary>
		/// Gets the window's height
		/// </summary>
		/// <returns>
		/// The window's height as int
		/// </returns>
		public int getIntWindowHeight()
		{
			return intWindowHeight;
		}

		/// <summary>
		/// Sets the window's width
		/// </summary>
		/// <param name="_intWindowWidth">
		/// Window-width as int
		/// </param>
		public void setIntWindowWidth(int _intWindowWidth)
		{
			log.debug("setIntWindowWidth of Option called with " + _intWindowWidth);
			intWindowWidth = _intWindowWidth;
		}

		/// <summary>
		/// Gets the window's width
		/// </summary>
		/// <returns>
		/// The window's width as int
		/// </returns>
		public int getIntWindowWidth()
		{
			return intWindowWidth;
		}

		/// <summary>
		/// Sets the window's X-position
		/// </summary>
		/// <param name="_intWindowX">
		/// The window's X-position as int
		/// </param>
		public void setIntWindowX(int _intWindowX)
		{
			log.debug("setIntWindowX of Option called with " + _intWindowX);
			intWindowX = _intWindowX;
		}

		/// <summary>
		/// Gets the window's X-position
		/// </summary>
		/// <returns>
		/// The window's X-position as int
		/// </returns>
		public int getIntWindowX()
		{
			return intWindowX;
		}

		/// <summary>
		/// Sets the window's vertical position
		/// </summary>
		/// <param name="_intWindowY">
		/// The window's vertical position as int
		/// </param>
		public void setIntWindowY(int _intWindowY)
		{
			log.debug("setIntWindowY of Option called with " + _intWindowY);
			intWindowY = _intWindowY;
		}

		/// <summary>
		/// Gets the window's vertical position
		/// </summary>
		/// <returns>
		/// The window's vertical position as int
		/// </returns>
		public int getIntWindowY()
		{
			return intWindowY;
		}

		/// <summary>
		/// Sets whether the window should be maximized or not
		/// </summary>
		/// <param name="_bWindowMaximized">
		/// A bool representing, whether maximized or not
		/// </param>
		public void setBWindowMaximized(bool _bWindowMaximized)
		{
			log.debug("setBWindowMaximized of Option called with " + _bWindowMaximized);
			bWindowMaximized = _bWindowMaximized;
		}

		/// <summary>
		/// Gets whether the window should be maximized
		/// </summary>
		/// <returns>
		/// A bool representing, whether maximized or not
		/// </returns>
		public bool getBWindowMaximized()
		{
			return bWindowMaximized;
		}

		/// <summary>
		/// Accepts values up to CONST_INT_MAX_LAST_PROJECT_COUNT inclusive: 25 is stored, while 26
		/// keeps the old count and shows a message.
		/// </summary>
		public void setIntLastProjectCount(int _intLastProjectCount)
		{
			log.debug("setIntLastProjectCount of Option called with " + _intLastProjectCount);
			if(_intLastProjectCount <= CONST_INT_MAX_LAST_PROJECT_COUNT)
			{
				intLastProjectCount = _intLastProjectCount;
			}
			else
			{
				// The rejection is reported through the main window, so that window must already
				// exist when a too-high value arrives.
				Program.getInstance().getObjMainWindow().displayInvalidInputMessage(Catalog.GetString("input invalid, input too high"));
			}
		}

		public int getIntLastProjectCount()
		{
			return intLastProjectCount;
		}

		/// <summary>
		/// Sets the mechanism for checking for updates.
		/// </summary>
		/// <param name="_updateCheck">
		/// Integer-Value for updatecheck
		/// </param>
		public void setUpdateCheck(int _updateCheck)
		{
			// Maps a list index to its stored string: 0 every start, 1 day, 2 week, 3 month, 4
			// year, 5 never. Any other number leaves the current setting untouched.
			log.debug("setUpdateCheck called with " + _updateCheck);
			switch(_updateCheck)
			{
				case 0:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_EVERY_START;
					break;
				case 1:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_EVERY_DAY;
					break;
				case 2:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_EVERY_WEEK;
					break;
				case 3:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_EVERY_MONTH;
					break;
				case 4:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_EVERY_YEAR;
					break;
				case 5:
					strUpdateCheck = CONST_STR_UPDATE_CHECK_NEVER;
					break;
			}
		}

		public string getStrUpdateCheck()
		{
			return strUpdateCheck;
		}

		/// <summary>
		/// Sets, whether the statusbar has to be visible or not
		/// </summary>
		/// <param name="_bShowStatusbar">
		/// A bool, where 1 represents 'visible' and 0 represents 'invisible'
		/// </param>
		public void setBShowStatusbar(bool _bShowStatusbar)
		{
			log.debug("setBShowStatusbar of Option called with " + _bShowStatusbar);
			bShowStatusbar = _bShowStatusbar;
		}

		/// <summary>
		/// Gets, whether the statusbar has to be visible or not
		/// </summary>
		/// <returns>
		/// A bool, where 1 represents 'visible' and 0 represents 'invisible'
		/// </returns>
		public bool getBShowStatusbar()
		{
			return bShowStatusbar;
		}

		public int getIntAutosaveTime()
		{
			return intAutosaveTime;
		}

		public void setIntAutosaveTime(int _intAutosaveTime)
		{
			log.debug("setIntAutosaveTime of Option called with " + _intAutosaveTime);
			intAutosaveTime = _intAutosaveTime;
		}

		public bool getBToolbarVisible()
		{
			return bToolbarVisible;
		}

		public void setBToolbarVisible(bool _bToolbarVisible)
		{
			log.debug("setBToolbarVisible of Option called with " + _bToolbarVisible);
			bToolbarVisible = _bToolbarVisible;
		}

		public bool getBShowTimeSpansInCuesheetStyle()
		{
			return bShowTimeSpansInCuesheetStyle;
		}

		public void setBShowTimeSpansInCuesheetStyle(bool _bShowTimeSpansInCuesheetStyle)
		{
			log.debug("setBShowTimeSpansInCuesheetStyle called with " + _bShowTimeSpansInCuesheetStyle);
			bShowTimeSpansInCuesheetStyle = _bShowTimeSpansInCuesheetStyle;
		}

		public bool getBMediakeyboardHotkeyRecognition()
		{
			return bMediakeyboardHotkeyRecognition;
		}
		
		public void setBMediakeyboardHotkeyRecognition(bool _bMediakeyboardHotkeyRecognition)
		{
			log.debug("setBMediakeyboardHotkeyRecognition called with " + _bMediakeyboardHotkeyRecognition);
			bMediakeyboardHotkeyRecognition = _bMediakeyboardHotkeyRecognition;
		}
		public ProxySetting getProxySetting()
		{
			return psProxyProperty;
		}

		public void setProxySetting(ProxySetting _psSetting)
		{
			log.debug("setProxySetting called with " + _psSetting);
			psProxyProperty = _psSetting;
		}

		public string getStrProxyAddress()
		{
			return strProxyAddress;
		}

		public void setStrProxyAddress(string _strProxyAddress)
		{
			log.debug("setStrProxyAddress called with " + _strProxyAddress);
			strProxyAddress = _strProxyAddress;
		}

		public int getIntProxyPort()
		{
			return intProxyPort;
		}

		public void setIntProxyPort(int _intProxyPort)
		{
			log.debug("setIntProxyPort called with " + _intProxyPort);
			intProxyPort = _intProxyPort;
		}

		public string getStrProxyByPass()
		{
			return strProxyBypass;
		}

		public void setStrProxyByPass(string _strProxyByPass)
		{
			log.debug("setStrProxyByPass called with " + _strProxyByPass);
			strProxyBypass = _strProxyByPass;
		}

		public string getStrProxyUser()
		{
			return strProxyUser;
		}

		public void setStrProxyUser(string _strProxyUser)
		{
			log.debug("setStrProxyUser called with " + _strProxyUser);
			strProxyUser = _strProxyUser;
		}

		public string getStrProxyPassword()
		{
			return strProxyPassword;
		}

		public void setStrProxyPassword(string _strProxyPassword)
		{
			log.debug("setStrProxyPassword called"); // do not log passwords
			strProxyPassword = _strProxyPassword;
		}

		public string getStrProxyDomain()
		{
			return strProxyDomain;
		}

		public void setStrProxyDomain(string _strProxyDomain)
		{
			log.debug("setStrProxyDomain called with " + _strProxyDomain);
			strProxyDomain = _strProxyDomain;
		}

		public bool getBProxyNeedsAuthentication()
		{
			return bProxyNeedsAuthentication;
		}

		public void setBProxyNeedsAuthentication(bool _bProxyNeedsAuthentication)
		{
			log.debug("setBProxyNeedsAuthentication called with " + _bProxyNeedsAuthentication);
			bProxyNeedsAuthentication = _bProxyNeedsAuthentication;
		}
		
		public string[] getArrStrLastSearch()
		{
			return arrStrLastSearch;
		}
		
		/// <summary>
		/// Appends to the search history and keeps at most
		/// CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE entries, oldest first. Duplicates are not
		/// filtered.
		/// </summary>
		public void addArrStrLastSearch(string _searchString)
		{
			log.debug("addArrStrLastSearch called with " + _searchString);
			if(arrStrLastSearch == null)
			{
				arrStrLastSearch = new string[1];
				arrStrLastSearch[0] = _searchString;
			}
			else
			{
				// Below the cap the array grows by one; with 3 entries it becomes 4, with the new
				// string at index 3.
				if(arrStrLastSearch.Length < CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE)
				{
					int currentLength = arrStrLastSearch.Length;
					Array.Resize(ref arrStrLastSearch, currentLength + 1);
					arrStrLastSearch[currentLength] = _searchString;
				}
				else
				{
					// At the cap (20 entries) every entry moves one slot left, dropping index 0.
					// The new string then takes index 19, so the length stays 20.
					for(int i=0; i<arrStrLastSearch.Length-1; i++)
					{
						arrStrLastSearch[i] = arrStrLastSearch[i+1];
					}
					arrStrLastSearch[arrStrLastSearch.Length-1] = _searchString;
				}
			}
		}
		
		public string[] getArrStrLastReplace()
		{
			return arrStrLastReplace;
		}
		
		/// <summary>
		/// Same result as addArrStrLastSearch but reached another way: it always grows the array
		/// first and then trims it.
		/// </summary>
		public void addArrStrLastReplace(string _replaceString)
		{
			log.debug("addArrStrLastReplace called with " + _replaceString);
			if(arrStrLastReplace == null)
			{
				arrStrLastReplace = new string[1];
				arrStrLastReplace[0] = _replaceString;
			}
			else
			{
				int currentLength = arrStrLastReplace.Length;
				Array.Resize(ref arrStrLastReplace, currentLength + 1);
				arrStrLastReplace[currentLength] = _replaceString;
				if(arrStrLastReplace.Length > CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE)
				{
					// Keeps the newest entries: with 21 after the append, GetRange(21 - 20, 20)
					// copies indices 1 to 20, dropping the oldest.
					arrStrLastReplace = new List<string>(arrStrLastReplace).GetRange(arrStrLastReplace.Length - CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE, CONST_INT_MAX_COUNT_OF_LAST_SEARCH_REPLACE).ToArray();
				}
			}
		}
		
		public bool SaveColumnWidthInsideOptions
		{
			get
			{
				return bSaveColumnWidthInsideOptions;
			}
			set
			{
				bSaveColumnWidthInsideOptions = value;
			}
		}
		
		/// <summary>
		/// Read-only property returning the dictionary itself, so callers change widths in place
		/// instead of replacing the dictionary.
		/// </summary>
		public Dictionary<string,int> ColumnWidths
		{
			get
			{
				return dColumnWidths;
			}
		}
		
		/// <summary>
		/// Default is 100; no range check is applied on set.
		/// </summary>
		public float AudioVolume
		{
			get
			{
				return fAudioVolume;
			}
			set
			{
				fAudioVolume = value;
			}
		}
		
		public bool ExpertOptionsEnabled
		{
			get
			{
				return bExpertOptionsEnabled;
			}
			set
			{
				bExpertOptionsEnabled = value;
			}
		}

		/// <summary>
		/// Resets all settings to the default ones
		/// </summary>
		public void resetOptions()
		{
			// Restores defaults for most settings. Language, the absolute-path flag, column widths
			// and the expert-options flag are left as they are.
			log.debug("resetOptions of Option called");
			// The false call is immediately overridden; after both lines the value is
			// CONST_B_AUTOMATICALLY_CALCULATE_TIMESPANS.
			setBAutomaticallyCalculateTimeSpans(false);
			setBAutomaticallyCalculateTimeSpans(CONST_B_AUTOMATICALLY_CALCULATE_TIMESPANS);
			// Goes through the validating setter; the default scheme has each checked placeholder
			// at most once, so it is accepted.
			setStrInputfileScheme(CONST_STR_DEFAULT_INPUTFILE_SCHEME);
			setStrVersionXmlURL(CONST_STR_DEFAULT_VERSION_XML_URL);
			setBCheckForExistingAudiofile(CONST_B_CHECK_FOR_EXISTING_AUDIOFILE);
			setIntWindowHeight(CONST_INT_DEFAULT_WINDOW_HEIGHT);
			setIntWindowWidth(CONST_INT_DEFAULT_WINDOW_WIDTH);
			setIntWindowX(CONST_INT_DEFAULT_WINDOW_X);
			setIntWindowY(CONST_INT_DEFAULT_WINDOW_Y);
			setBWindowMaximized(CONST_B_DEFAULT_WINDOW_MAXIMIZED);
			// Passes through the bound check; 5 is within 25, so no message appears.
			setIntLastProjectCount(CONST_INT_DEFAULT_LAST_PROJECT_COUNT);
			// Index 0 selects EVERY_START, the same as the string default.
			setUpdateCheck(CONST_INT_DEFAULT_UPDATE_CHECK);
			setBShowStatusbar(CONST_B_DEFAULT_SHOW_STATUSBAR);
			setBToolbarVisible(CONST_B_DEFAULT_TOOLBAR_VISIBLE);
			setIntAutosaveTime(CONST_INT_DEFAULT_AUTOSAVE_TIME);
			setBShowTimeSpansInCuesheetStyle(CONST_B_DEFAULT_SHOW_TIMESPANS_IN_CUESHEET_STYLE);
			setBMediakeyboardHotkeyRecognition(CONST_B_DEFAULT_MEDIAKEYBOARD_HOTKEY_RECOGNITION);
			
			setProxySetting(CONST_PROXY_SETTING_DEFAULT_PROXY_PROPERTY);
			setStrProxyAddress(CONST_STR_DEFAULT_PROXY_ADDRESS);
			setIntProxyPort(CONST_INT_DEFAULT_PROXY_PORT);
			setStrProxyByPass(CONST_STR_DEFAULT_PROXY_BYPASS);
			setStrProxyUser(CONST_STR_DEFAULT_PROXY_USERNAME);
			setStrProxyPassword(CONST_STR_DEFAULT_PROXY_PASSWORD);
			setStrProxyDomain(CONST_STR_DEFAULT_PROXY_DOMAIN);
			setBProxyNeedsAuthentication(CONST_B_DEFAULT_PROXY_NEEDS_AUTHENTICATION);
			
			// Histories return to null, so the next add starts a new one-element array.
			arrStrLastSearch = CONST_ARR_STR_LAST_SEARCH;
			arrStrLastReplace = CONST_ARR_STR_LAST_REPLACE;
			bSaveColumnWidthInsideOptions = CONST_B_DEFAULT_SAVE_COLUMN_WIDTH_INSIDE_OPTIONS;
			
			fAudioVolume = CONST_F_DEFAULT_AUDIO_VOLUME;
			
			// Applies the restored geometry at once: resizes to 800 by 600, then moves to the
			// default coordinates.
			Program.getInstance().getObjMainWindow().Resize(intWindowWidth, intWindowHeight);
			Program.getInstance().getObjMainWindow().Move(intWindowX, intWindowY);
			// Maximises only if the restored flag is set; by default it is false, so this step is
			// skipped.
			if(bWindowMaximized)
			{
				Program.getInstance().getObjMainWindow().Maximize();
			}
		}
	}
}
