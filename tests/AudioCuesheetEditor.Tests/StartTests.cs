/*
 * Starts the program with a configuration asking for a 900×500 window and a hidden status bar and
 * toolbar. It then checks that the visible main window applies these options over an empty
 * cuesheet and shows the English label text.
 */
using Xunit;

using AudioCuesheetEditor.GUI;

namespace AudioCuesheetEditor.Tests
{
	[Collection("Program")]
	public class StartTests
	{
		[Fact]
		public void StartCreatesMainWindowOverEmptyCuesheetWithOptionsOfConfig()
		{
			Program objProgram = ProgramFixture.start("<windowWidth>900</windowWidth><windowHeight>500</windowHeight><showStatusbar>False</showStatusbar><toolbarVisible>False</toolbarVisible>");
			MainWindow mwMain = objProgram.getObjMainWindow();
			Assert.NotNull(mwMain);
			Assert.True(mwMain.Visible);
			Assert.Equal(0, objProgram.getObjCuesheet().getTrackCount());
			// In GTK label text the underscore marks the mnemonic letter.
			Assert.Equal("CD _artist:", ProgramFixture.widget<Gtk.Label>(mwMain, "lblCDArtist").LabelProp);
			Assert.False(ProgramFixture.widget<Gtk.Statusbar>(mwMain, "statusbar1").Visible);
			Assert.False(ProgramFixture.widget<Gtk.Toolbar>(mwMain, "toolbar1").Visible);
			int intWidth;
			int intHeight;
			mwMain.GetSize(out intWidth, out intHeight);
			Assert.Equal(900, intWidth);
			Assert.Equal(500, intHeight);
		}
	}
}
