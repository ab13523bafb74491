using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Gtk;
using Mono.Unix;

using AudioCuesheetEditor.AudioBackend;
using AudioCuesheetEditor.CuesheetLogic;
using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;
using AudioCuesheetEditor.Update;

namespace AudioCuesheetEditor
{
	/// <summary>
	/// The start of the program: it holds the options, the project file, the player, the cuesheet and the main window.
	/// </summary>
	public class Program
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_TRANSLATION_DOMAIN = "AudioCuesheetEditor";
		public const string CONST_STR_FALLBACK_LANGUAGE = "en";

		private static Program objInstance;
		private Option objOption;
		private Projectfile objProjectfile;
		private AudioManager objAudioManager;
		private Cuesheet objCuesheet;
		private MainWindow objMainWindow;
		private uint uintAutosaveTimer;

		public static void Main(string[] args)
		{
			Application.Init();
			getInstance().start();
			new UpdateCheck(getInstance().getObjOption()).checkForUpdate(getInstance().getObjMainWindow());
			Application.Run();
		}

		public static Program getInstance()
		{
			if (objInstance == null)
			{
				objInstance = new Program();
			}
			return objInstance;
		}

		/// <summary>
		/// Reads the options, binds the translations in their language and creates the project file,
		/// the player, an empty cuesheet and the main window.
		/// </summary>
		public void start()
		{
			log.debug("start called");
			objOption = new Option();
			initTranslations();
			objProjectfile = new Projectfile();
			objAudioManager = new SFMLAudioManager();
			objCuesheet = new Cuesheet();
			objMainWindow = new MainWindow(this);
			UndoManager.getInstance().setMainWindow(objMainWindow);
			startAutomaticSave();
		}

		/// <summary>
		/// Binds the catalogs beside the exe in the language of the options (null: the system's), English where there is none.
		/// </summary>
		private void initTranslations()
		{
			string strLanguage = objOption.getStrSelectedLanguage();
			if (strLanguage != null)
			{
				strLanguage = new CultureInfo(strLanguage).TwoLetterISOLanguageName;
			}
			else
			{
				strLanguage = Environment.GetEnvironmentVariable("LANGUAGE") ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			}
			log.info("Language of the translations: " + strLanguage);
			Environment.SetEnvironmentVariable("LANGUAGE", strLanguage + ":" + CONST_STR_FALLBACK_LANGUAGE);
			Catalog.Init(CONST_STR_TRANSLATION_DOMAIN, Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "locale"));
		}

		public Option getObjOption()
		{
			return objOption;
		}

		public Cuesheet getObjCuesheet()
		{
			return objCuesheet;
		}

		/// <summary>
		/// Makes a new, opened or imported cuesheet the program's.
		/// </summary>
		public void setObjCuesheet(Cuesheet _objCuesheet)
		{
			log.debug("setObjCuesheet called with " + _objCuesheet);
			objCuesheet = _objCuesheet;
		}

		public MainWindow getObjMainWindow()
		{
			return objMainWindow;
		}

		public Projectfile getObjProjectfile()
		{
			return objProjectfile;
		}

		public AudioManager getAudioManager()
		{
			return objAudioManager;
		}

		/// <summary>
		/// (Re)starts the timer that saves the project every autosave time of the options (0: never),
		/// when it has a file and changes not saved.
		/// </summary>
		public void startAutomaticSave()
		{
			log.debug("startAutomaticSave called");
			if (uintAutosaveTimer != 0)
			{
				GLib.Source.Remove(uintAutosaveTimer);
				uintAutosaveTimer = 0;
			}
			if (objOption.getIntAutosaveTime() > 0)
			{
				uintAutosaveTimer = GLib.Timeout.Add((uint)objOption.getIntAutosaveTime() * 60000, delegate {
					if (objProjectfile.getStrFilePath(false) != null && !objProjectfile.getBSavedSinceLastChange())
					{
						objProjectfile.Save(true);
					}
					return true;
				});
			}
		}
	}
}
