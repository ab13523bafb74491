using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Gtk;
using Xunit;

using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Tests
{
	/// <summary>
	/// Starts GTK once and the program over a configuration folder of the tests' own.
	/// </summary>
	public class ProgramFixture
	{
		/// <summary>
		/// A new GUID per test run keeps the config and the written files apart from other runs.
		/// </summary>
		public static readonly string strConfigDir = Path.Combine(Path.GetTempPath(), "AudioCuesheetEditor.Tests." + Guid.NewGuid().ToString("N"));
		public static readonly List<string> lMessages = new List<string>();
		/// <summary>
		/// Static, so GTK is initialized and the message box timeout is added only once per
		/// process.
		/// </summary>
		private static bool bInitialized;

		public ProgramFixture()
		{
			if (!bInitialized)
			{
				bInitialized = true;
				// Set before the first start, so the program reads and writes only the tests'
				// config.xml.
				Optionfile.strOptionfilePath = Path.Combine(strConfigDir, "config.xml");
				Application.Init();
				// answers every message box that the program shows and keeps its text
				GLib.Timeout.Add(50, delegate {
					foreach (Window wWindow in Window.ListToplevels())
					{
						MessageDialog mdMessage = wWindow as MessageDialog;
						if (mdMessage != null && mdMessage.Visible)
						{
							lMessages.Add(mdMessage.Text);
							mdMessage.Respond(ResponseType.No);
						}
					}
					// Returning true keeps the timeout, so message boxes are answered for the
					// whole run whenever the GTK loop iterates.
					return true;
				});
			}
		}

		/// <summary>
		/// Starts the program with a config.xml holding the given elements.
		/// </summary>
		public static Program start(string _strConfigElements = "")
		{
			Directory.CreateDirectory(strConfigDir);
			// Each start begins with only the config written here; the log file is kept.
			foreach (string strFile in Directory.GetFiles(strConfigDir))
			{
				if (!strFile.EndsWith(Logfile.CONST_STR_LOGFILE_NAME))
				{
					File.Delete(strFile);
				}
			}
			// updateCheck is always NEVER; the caller's elements are added inside the
			// configuration element.
			File.WriteAllText(Optionfile.strOptionfilePath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><updateCheck>NEVER</updateCheck>" + _strConfigElements + "</configuration>");
			// A window left by an earlier test has its audio reset before the window is destroyed.
			if (Program.getInstance().getObjMainWindow() != null)
			{
				Program.getInstance().getAudioManager().reset();
				Program.getInstance().getObjMainWindow().Destroy();
			}
			// Undo history and collected messages start empty, so a test sees only its own.
			UndoManager.getInstance().resetUndoRedo();
			lMessages.Clear();
			Program.getInstance().start();
			processEvents();
			return Program.getInstance();
		}

		public static void processEvents()
		{
			// Runs only the events already pending and does not block; a timeout not yet due does
			// not run here.
			while (Application.EventsPending())
			{
				Application.RunIteration();
			}
		}

		/// <summary>
		/// Activates an action of the main window's menus, as the user does.
		/// </summary>
		public static void activate(string _strAction)
		{
			((Gtk.Action)typeof(MainWindow).GetField(_strAction, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Program.getInstance().getObjMainWindow())).Activate();
			// The action is looked up by its private field name, so a renamed field fails here at
			// run time with a null reference.
			processEvents();
		}

		/// <summary>
		/// Gets a widget of a window by its field name.
		/// </summary>
		public static T widget<T>(object _objWindow, string _strField)
		{
			return (T)_objWindow.GetType().GetField(_strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_objWindow);
		}

		/// <summary>
		/// Writes a WAV file of a quiet tone, 8000 Hz mono 16 bit.
		/// </summary>
		public static string writeWav(string _strName, int _intSeconds)
		{
			string strPath = tempFile(_strName);
			int intSamples = 8000 * _intSeconds;
			using (BinaryWriter bwWav = new BinaryWriter(File.Create(strPath)))
			{
				bwWav.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
				// RIFF size is 36 + data bytes: one second gives 8000 samples, 16000 data bytes
				// and 16036.
				bwWav.Write(36 + intSamples * 2);
				bwWav.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
				// fmt chunk of 16 bytes, format 1 (PCM), 1 channel.
				bwWav.Write(16);
				bwWav.Write((short)1);
				bwWav.Write((short)1);
				bwWav.Write(8000);
				// Byte rate 8000 samples * 2 bytes = 16000; block align is 2 bytes.
				bwWav.Write(16000);
				bwWav.Write((short)2);
				bwWav.Write((short)16);
				bwWav.Write(System.Text.Encoding.ASCII.GetBytes("data"));
				bwWav.Write(intSamples * 2);
				for (int i = 0; i < intSamples; i++)
				{
					// A 440 Hz sine with an amplitude of 1000 out of the 16 bit range of 32767.
					bwWav.Write((short)(1000 * Math.Sin(i * 2 * Math.PI * 440 / 8000)));
				}
			}
			return strPath;
		}

		public static string tempFile(string _strName)
		{
			// The folder is created on every call, so callers can write to the returned path at
			// once.
			Directory.CreateDirectory(Path.Combine(strConfigDir, "files"));
			return Path.Combine(strConfigDir, "files", _strName);
		}
	}

	[CollectionDefinition("Program")]
	public class ProgramCollection : ICollectionFixture<ProgramFixture>
	{
	}
}
