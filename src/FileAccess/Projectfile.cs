using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Gtk;

using AudioCuesheetEditor.CuesheetLogic;

namespace AudioCuesheetEditor.FileAccess
{
	/// <summary>
	/// The project file: the whole cuesheet with its tracks and audio file, serialized.
	/// Keeps the list of the last projects opened or saved beside config.xml.
	/// </summary>
	public class Projectfile
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_PROJECT_EXTENSION = ".ace";
		public const string CONST_STR_LAST_PROJECTS_FILENAME = "lastProjects.txt";

		private string strFilePath;
		private bool bSavedSinceLastChange = true;

		/// <summary>
		/// Lets a project file name only the types that a cuesheet holds: the program's own and the list of a track's warnings.
		/// </summary>
		private class ProjectfileBinder : SerializationBinder
		{
			public override Type BindToType(string _strAssemblyName, string _strTypeName)
			{
				Type tType = Type.GetType(_strTypeName + ", " + _strAssemblyName);
				// Anything outside the program's own assembly, other than List<WarningType>, is
				// refused, as is any type name that does not resolve. The exception ends Open,
				// which then returns null.
				if (tType != typeof(List<WarningType>) && (tType == null || tType.Assembly != typeof(Cuesheet).Assembly))
				{
					throw new SerializationException("A project file can not hold the type " + _strTypeName + ", " + _strAssemblyName);
				}
				return tType;
			}
		}

		public void setBSavedSinceLastChange(bool _bSavedSinceLastChange)
		{
			bSavedSinceLastChange = _bSavedSinceLastChange;
		}

		public bool getBSavedSinceLastChange()
		{
			return bSavedSinceLastChange;
		}

		/// <summary>
		/// Gets the path of the project file, null until the project is saved or opened.
		/// </summary>
		/// <param name="_bAskUser">When there is no path yet, ask the user for one.</param>
		public string getStrFilePath(bool _bAskUser)
		{
			if (strFilePath == null && _bAskUser)
			{
				string strPath = Program.getInstance().getObjMainWindow().chooseFile(FileChooserAction.Save, "*" + CONST_STR_PROJECT_EXTENSION);
				if (strPath != null)
				{
					// A canceled dialog leaves the path null. A missing extension is appended:
					// "mix" becomes "mix.ace".
					setStrFilePath(strPath.EndsWith(CONST_STR_PROJECT_EXTENSION) ? strPath : strPath + CONST_STR_PROJECT_EXTENSION);
				}
			}
			return strFilePath;
		}

		public void setStrFilePath(string _strFilePath)
		{
			log.debug("setStrFilePath called with " + _strFilePath);
			strFilePath = _strFilePath;
		}

		/// <summary>
		/// Saves the program's cuesheet into the project file.
		/// </summary>
		/// <param name="_bAutomatic">An automatic save asks nothing and only saves a project that has a file.</param>
		public bool Save(bool _bAutomatic)
		{
			log.debug("Save called with " + _bAutomatic);
			bool bSaved = false;
			// An automatic save never asks; without a path it writes nothing and returns false.
			string strPath = getStrFilePath(!_bAutomatic);
			if (strPath != null)
			{
				try
				{
					using (FileStream fsProject = new FileStream(strPath, FileMode.Create))
					{
						new BinaryFormatter().Serialize(fsProject, Program.getInstance().getObjCuesheet());
					}
					// The flag and the list change only after the stream was written and closed
					// without error.
					bSavedSinceLastChange = true;
					bSaved = true;
					addLastProject(strPath);
				}
				catch (Exception e)
				{
					log.error(e.ToString());
				}
			}
			return bSaved;
		}

		/// <summary>
		/// Reads the cuesheet of a project file; the path becomes the project's.
		/// </summary>
		public Cuesheet Open(string _strFilePath)
		{
			log.debug("Open called with " + _strFilePath);
			Cuesheet csLoaded = null;
			try
			{
				using (FileStream fsProject = new FileStream(_strFilePath, FileMode.Open, System.IO.FileAccess.Read))
				{
					csLoaded = (Cuesheet)new BinaryFormatter() { Binder = new ProjectfileBinder() }.Deserialize(fsProject);
				}
				// Path and flag change only after a successful read. On failure the old path stays
				// and null is returned.
				strFilePath = _strFilePath;
				bSavedSinceLastChange = true;
				addLastProject(_strFilePath);
			}
			catch (Exception e)
			{
				log.error(e.ToString());
			}
			return csLoaded;
		}

		private static string getLastProjectsPath()
		{
			return Optionfile.getStrPathBesideConfiguration(CONST_STR_LAST_PROJECTS_FILENAME);
		}

		/// <summary>
		/// Gets the last projects opened or saved, the newest first, at most the last project count of the options.
		/// </summary>
		public string[] getArrStrLastProjects()
		{
			List<string> lProjects = new List<string>();
			if (File.Exists(getLastProjectsPath()))
			{
				lProjects.AddRange(File.ReadAllLines(getLastProjectsPath()));
			}
			// A negative count gives no entries.
			int intCount = Math.Max(0, Program.getInstance().getObjOption().getIntLastProjectCount());
			return lProjects.GetRange(0, Math.Min(intCount, lProjects.Count)).ToArray();
		}

		private void addLastProject(string _strFilePath)
		{
			try
			{
				List<string> lProjects = new List<string>(getArrStrLastProjects());
				// Each path appears once and moves to the front. With [b, a, c], opening a with a
				// count of 2 gives [a, b]. The directory is created first, because writing the
				// file needs it.
				lProjects.Remove(_strFilePath);
				lProjects.Insert(0, _strFilePath);
				int intCount = Math.Max(0, Program.getInstance().getObjOption().getIntLastProjectCount());
				Directory.CreateDirectory(Path.GetDirectoryName(getLastProjectsPath()));
				File.WriteAllLines(getLastProjectsPath(), lProjects.GetRange(0, Math.Min(intCount, lProjects.Count)).ToArray());
			}
			catch (Exception e)
			{
				log.error(e.ToString());
			}
		}
	}
}
