using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml;
using Gtk;
using Mono.Unix;

using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Update
{
	/// <summary>
	/// Checks at start whether a newer version is published: reads version.xml (root element AudioCuesheetEditor
	/// with version, url and changelog) from the URL of the options, through the proxy of the options.
	/// </summary>
	public class UpdateCheck
	{
		private static readonly Logfile log = Logfile.getLogfile(MethodBase.GetCurrentMethod().DeclaringType);
		public const string CONST_STR_LAST_CHECK_FILENAME = "lastUpdateCheck";
		private const int CONST_INT_TIMEOUT = 15000;

		private Option objOption;
		private string strVersion;
		private string strUrl;
		private string strChangelog;

		public UpdateCheck(Option _objOption)
		{
			objOption = _objOption;
		}

		private static string getLastCheckPath()
		{
			return Optionfile.getStrPathBesideConfiguration(CONST_STR_LAST_CHECK_FILENAME);
		}

		/// <summary>
		/// Gets the time of the last check, null when there was none.
		/// </summary>
		public DateTime? getLastCheck()
		{
			DateTime dtLastCheck;
			if (File.Exists(getLastCheckPath()) && DateTime.TryParse(File.ReadAllText(getLastCheckPath()).Trim(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dtLastCheck))
			{
				return dtLastCheck;
			}
			return null;
		}

		public void setLastCheck(DateTime _dtLastCheck)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(getLastCheckPath()));
				File.WriteAllText(getLastCheckPath(), _dtLastCheck.ToString("o", CultureInfo.InvariantCulture));
			}
			catch (Exception e)
			{
				log.error(e.ToString());
			}
		}

		/// <summary>
		/// Tells whether a check is due by the update check frequency of the options.
		/// </summary>
		public bool isCheckDue(DateTime _dtNow)
		{
			DateTime? dtLastCheck = getLastCheck();
			log.debug("isCheckDue called with " + objOption.getStrUpdateCheck() + ", last check " + dtLastCheck);
			switch (objOption.getStrUpdateCheck())
			{
				case Option.CONST_STR_UPDATE_CHECK_EVERY_START:
					return true;
				case Option.CONST_STR_UPDATE_CHECK_EVERY_DAY:
					return dtLastCheck == null || _dtNow >= dtLastCheck.Value.AddDays(1);
				case Option.CONST_STR_UPDATE_CHECK_EVERY_WEEK:
					return dtLastCheck == null || _dtNow >= dtLastCheck.Value.AddDays(7);
				case Option.CONST_STR_UPDATE_CHECK_EVERY_MONTH:
					return dtLastCheck == null || _dtNow >= dtLastCheck.Value.AddMonths(1);
				case Option.CONST_STR_UPDATE_CHECK_EVERY_YEAR:
					return dtLastCheck == null || _dtNow >= dtLastCheck.Value.AddYears(1);
				default:
					return false;
			}
		}

		/// <summary>
		/// Gets the proxy of the options: none, the system's, or the manual one with its bypass list and credentials.
		/// </summary>
		public IWebProxy getProxy()
		{
			switch (objOption.getProxySetting())
			{
				case ProxySetting.NO_PROXY:
					return null;
				case ProxySetting.MANUAL_PROXY:
					WebProxy wpProxy = new WebProxy(objOption.getStrProxyAddress(), objOption.getIntProxyPort());
					wpProxy.BypassList = objOption.getStrProxyByPass().Replace(".", "\\.").Replace("*", ".*").Split(new char[] { ',', ';', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (objOption.getBProxyNeedsAuthentication())
					{
						wpProxy.Credentials = new NetworkCredential(objOption.getStrProxyUser(), objOption.getStrProxyPassword(), objOption.getStrProxyDomain());
					}
					return wpProxy;
				default:
					return WebRequest.GetSystemWebProxy();
			}
		}

		/// <summary>
		/// Reads version.xml from the URL of the options.
		/// </summary>
		/// <returns><c>true</c>, if version.xml was read with a version, <c>false</c> otherwise.</returns>
		public bool readVersionXml()
		{
			log.debug("readVersionXml called for " + objOption.getStrVersionXmlURL());
			try
			{
				WebRequest wrVersionXml = WebRequest.Create(objOption.getStrVersionXmlURL());
				wrVersionXml.Proxy = getProxy();
				wrVersionXml.Timeout = CONST_INT_TIMEOUT;
				XmlDocument xmlVersion = new XmlDocument();
				using (WebResponse wresVersionXml = wrVersionXml.GetResponse())
				using (Stream sVersionXml = wresVersionXml.GetResponseStream())
				{
					xmlVersion.Load(sVersionXml);
				}
				XmlNode nodeVersion = xmlVersion.SelectSingleNode("/AudioCuesheetEditor/version");
				XmlNode nodeUrl = xmlVersion.SelectSingleNode("/AudioCuesheetEditor/url");
				XmlNode nodeChangelog = xmlVersion.SelectSingleNode("/AudioCuesheetEditor/changelog");
				strVersion = nodeVersion == null ? null : nodeVersion.InnerText.Trim();
				strUrl = nodeUrl == null ? "" : nodeUrl.InnerText.Trim();
				strChangelog = nodeChangelog == null ? "" : nodeChangelog.InnerText.Trim();
				return strVersion != null;
			}
			catch (Exception e)
			{
				log.error("Update check failed: " + e.ToString());
				return false;
			}
		}

		/// <summary>
		/// Tells whether the version read is newer than the program's own.
		/// </summary>
		public bool isNewerVersion()
		{
			Version verPublished;
			return strVersion != null && Version.TryParse(strVersion, out verPublished) && verPublished > Assembly.GetExecutingAssembly().GetName().Version;
		}

		/// <summary>
		/// Checks for an update when one is due, showing the progress, and shows UpdateDialog when a newer version is published.
		/// </summary>
		public void checkForUpdate(Gtk.Window _wParent)
		{
			log.debug("checkForUpdate called");
			if (!isCheckDue(DateTime.Now))
			{
				return;
			}
			ProgressDialog pdProgress = new ProgressDialog(Catalog.GetString("update check"), Catalog.GetString("updateCheckReallyCancel"));
			pdProgress.TransientFor = _wParent;
			pdProgress.setProgress(0, Catalog.GetString("updateCheckRunning"));
			bool bRead = false;
			Thread thrRead = new Thread(() => { bRead = readVersionXml(); });
			thrRead.IsBackground = true;
			thrRead.Start();
			// closing the progress dialog cancels the check: nothing more is shown
			bool bCancelled = false;
			pdProgress.Destroyed += delegate { bCancelled = true; };
			while (thrRead.IsAlive && !bCancelled)
			{
				while (Application.EventsPending())
				{
					Application.RunIteration();
				}
				thrRead.Join(50);
			}
			if (bCancelled)
			{
				return;
			}
			pdProgress.setProgress(100, "");
			pdProgress.Destroy();
			if (bRead)
			{
				setLastCheck(DateTime.Now);
				if (isNewerVersion())
				{
					UpdateDialog udUpdate = new UpdateDialog(_wParent, DialogFlags.Modal, MessageType.Info, ButtonsType.Ok,
						GLib.Markup.EscapeText(String.Format(Catalog.GetString("updateAvailable {0} {1}"), strVersion, strUrl)),
						Catalog.GetString("update check"), strChangelog);
					udUpdate.Run();
					udUpdate.Destroy();
				}
			}
		}
	}
}
