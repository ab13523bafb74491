/*
 * Tests options and the update check. It saves options and reads them into a new Option, tries a
 * rejected input scheme and a reset, and checks when an update check is due for each frequency
 * setting. It also reads version XML files, which are written to temp files and reached through
 * file URIs.
 */
using System;
using System.IO;
using Xunit;

using AudioCuesheetEditor.FileAccess;
using AudioCuesheetEditor.Update;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class OptionTests
	{
		/// <summary>
		/// Wraps the content in an AudioCuesheetEditor root element, writes it to a temp file and
		/// returns its file URI, so the update code reads it like a remote version file without a
		/// network.
		/// </summary>
		private static string writeVersionXml(string _strName, string _strContent)
		{
			string strPath = ProgramFixture.tempFile(_strName);
			File.WriteAllText(strPath, "<?xml version=\"1.0\"?><AudioCuesheetEditor>" + _strContent + "</AudioCuesheetEditor>");
			return new Uri(strPath).AbsoluteUri;
		}

		[Fact]
		public void OptionsAreSavedAndLoadedBackWithTheProxyPasswordEncrypted()
		{
			Option objOption = ProgramFixture.start().getObjOption();
			objOption.setStrInputfileScheme("%position% %artist% - %title%");
			// Frequency 2 is read back as CONST_STR_UPDATE_CHECK_EVERY_WEEK.
			objOption.setUpdateCheck(2);
			// The shown language name is set, but the loaded options hold only the culture code
			// from inside the parentheses.
			objOption.setSelectedLanguage("German (de-DE)");
			objOption.setProxySetting(ProxySetting.MANUAL_PROXY);
			objOption.setStrProxyPassword("secret");
			objOption.setIntAutosaveTime(1);
			objOption.addArrStrLastSearch("love");
			objOption.AudioVolume = 40;
			Assert.True(objOption.getObjOptionfile().save());
			// The plain password must not appear in the saved file, yet the loaded Option below
			// returns it, so it is stored in a form that reads back.
			Assert.DoesNotContain("secret", File.ReadAllText(Optionfile.strOptionfilePath));

			// A new Option reads the options file that save has just written.
			Option objLoaded = new Option();
			Assert.Equal("%position% %artist% - %title%", objLoaded.getStrInputfileScheme());
			Assert.Equal(Option.CONST_STR_UPDATE_CHECK_EVERY_WEEK, objLoaded.getStrUpdateCheck());
			Assert.Equal("de-DE", objLoaded.getStrSelectedLanguage());
			Assert.Equal(ProxySetting.MANUAL_PROXY, objLoaded.getProxySetting());
			Assert.Equal("secret", objLoaded.getStrProxyPassword());
			Assert.Equal(1, objLoaded.getIntAutosaveTime());
			Assert.Equal(new string[] { "love" }, objLoaded.getArrStrLastSearch());
			Assert.Equal(40f, objLoaded.AudioVolume);

			// A scheme that repeats %artist% is refused, and the earlier scheme stays.
			objLoaded.setStrInputfileScheme("%artist% %artist%");
			Assert.Equal("%position% %artist% - %title%", objLoaded.getStrInputfileScheme());

			objOption.setBToolbarVisible(false);
			objOption.resetOptions();
			// resetOptions brings the toolbar back to visible.
			Assert.True(objOption.getBToolbarVisible());
		}

		[Fact]
		public void UpdateCheckIsDueByItsFrequencyAndTheLastCheck()
		{
			Option objOption = ProgramFixture.start().getObjOption();
			UpdateCheck ucCheck = new UpdateCheck(objOption);
			// The last check stays at 23 hours before dtNow for all the cases below; only the
			// frequency and the time asked about change.
			DateTime dtNow = new DateTime(2026, 12, 10, 12, 0, 0);
			objOption.setUpdateCheck(1);
			// With no last check set on this new UpdateCheck, a daily check is due at once.
			Assert.True(ucCheck.isCheckDue(dtNow));
			ucCheck.setLastCheck(dtNow.AddHours(-23));
			// Setting 1 needs a full day: 23 hours since the last check is too early, and 24 hours
			// is due.
			Assert.False(ucCheck.isCheckDue(dtNow));
			Assert.True(ucCheck.isCheckDue(dtNow.AddHours(1)));
			objOption.setUpdateCheck(2);
			// Setting 2 needs a week: 6 days 23 hours since the last check is not due, and 7 days
			// 23 hours is.
			Assert.False(ucCheck.isCheckDue(dtNow.AddDays(6)));
			Assert.True(ucCheck.isCheckDue(dtNow.AddDays(7)));
			objOption.setUpdateCheck(3);
			// Setting 3 is not due at 27 days 23 hours but is at 31 days 23 hours; setting 4 is
			// not due at 300 days but is at 366 days.
			Assert.False(ucCheck.isCheckDue(dtNow.AddDays(27)));
			Assert.True(ucCheck.isCheckDue(dtNow.AddDays(31)));
			objOption.setUpdateCheck(4);
			Assert.False(ucCheck.isCheckDue(dtNow.AddDays(300)));
			Assert.True(ucCheck.isCheckDue(dtNow.AddDays(366)));
			objOption.setUpdateCheck(0);
			// Setting 0 is due whatever the last check was, and setting 5 is not due even ten
			// years on.
			Assert.True(ucCheck.isCheckDue(dtNow));
			objOption.setUpdateCheck(5);
			Assert.False(ucCheck.isCheckDue(dtNow.AddYears(10)));
		}

		[Fact]
		public void UpdateCheckFindsANewerVersionOnlyWhenThePublishedOneIsHigher()
		{
			Option objOption = ProgramFixture.start().getObjOption();
			// No proxy is set, so the file URIs are read directly.
			objOption.setProxySetting(ProxySetting.NO_PROXY);
			UpdateCheck ucCheck = new UpdateCheck(objOption);
			objOption.setStrVersionXmlURL(writeVersionXml("newer.xml", "<version>99.0.0</version><url>http://127.0.0.1/</url><changelog>New things</changelog>"));
			Assert.True(ucCheck.readVersionXml());
			// 99.0.0 counts as newer than the running version and 0.1 does not; a missing file
			// makes readVersionXml return false.
			Assert.True(ucCheck.isNewerVersion());
			objOption.setStrVersionXmlURL(writeVersionXml("older.xml", "<version>0.1</version><url>http://127.0.0.1/</url><changelog/>"));
			Assert.True(ucCheck.readVersionXml());
			Assert.False(ucCheck.isNewerVersion());
			objOption.setStrVersionXmlURL(new Uri(ProgramFixture.tempFile("missing.xml")).AbsoluteUri);
			Assert.False(ucCheck.readVersionXml());
		}

		[Fact]
		public void VersionXmlUrlPassesTheCheckOnlyWithVersionAndUrl()
		{
			Option objOption = ProgramFixture.start().getObjOption();
			// checkVersionXmlURL needs both the version and url elements; a file with only version
			// fails, and so does a missing file.
			Assert.True(objOption.checkVersionXmlURL(writeVersionXml("good.xml", "<version>2.0.0</version><url>http://127.0.0.1/</url>")));
			Assert.False(objOption.checkVersionXmlURL(writeVersionXml("bad.xml", "<version>2.0.0</version>")));
			Assert.False(objOption.checkVersionXmlURL(new Uri(ProgramFixture.tempFile("missing.xml")).AbsoluteUri));
		}
	}
}
