// Tests of the options page, each through the page as the example host shows it.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnonex.ConversionUtility.DataTypes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class OptionsPageTests : IDisposable
{
	/// <summary>
	/// GUIOptions stores a page's options under Design\ plus the plug-in type plus the page name,
	/// so these two folders are where the import and export pages read and save.
	/// </summary>
	private const string ImportFolder = @"Software\Talnonex\Conversion\Design\Import\ASTM_AAMA_Wrapper";
	private const string ExportFolder = @"Software\Talnonex\Conversion\Design\Export\ASTM_AAMA_Wrapper";
	private const string StorageFolder = @"Software\Talnonex\Conversion\Design\Import\StandardDXF-ASTM";
	private OptionsHost.OptionsHost host;

	public OptionsPageTests()
	{
		// The Talnonex tree is deleted before each test, with no error if it is missing, so every
		// test starts with nothing stored; xUnit builds a new instance per test, and tests run one
		// at a time because they all share HKEY_CURRENT_USER.
		Registry.CurrentUser.DeleteSubKeyTree(@"Software\Talnonex", false);
	}

	public void Dispose()
	{
		if (host != null)
		{
			host.Dispose();
		}
	}

	/// <summary>
	/// Any earlier window is disposed first so that reopening reads afresh what the last Ok saved.
	/// </summary>
	private void Open(PluginType type)
	{
		if (host != null)
		{
			host.Dispose();
		}
		host = new OptionsHost.OptionsHost(type);
		// Show rather than ShowDialog keeps the test running; the form must be visible, because a
		// child control's Visible reads false while its parent is hidden.
		host.Show();
	}

	private T Find<T>(string name) where T : Control
	{
		// Searches nested groups too; a missing name throws instead of returning null.
		return (T)host.Page.Controls.Find(name, true)[0];
	}

	private static void Store(string folder, string name, string value)
	{
		Registry.CurrentUser.CreateSubKey(folder).SetValue(name, value);
	}

	private static string Stored(string folder, string name)
	{
		// Reads the registry directly, not through the page, so it checks what SaveValues actually
		// wrote.
		return Convert.ToString(Registry.CurrentUser.OpenSubKey(folder).GetValue(name));
	}

	/// <summary>Types text into a box and leaves it; gives the error mark the page sets.</summary>
	private string Enter(string box, string text)
	{
		TextBox textBox = Find<TextBox>(box);
		textBox.Text = text;
		// OnValidating is protected, so reflection raises the Validating handlers as leaving the
		// box would; the validators set an empty error when the text passes, so an empty result
		// means accepted.
		typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBox, new object[] { new CancelEventArgs() });
		ErrorProvider errors = (ErrorProvider)host.Page.GetType().GetField("errorProviderASTM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Page);
		return errors.GetError(textBox);
	}

	/// <summary>
	/// Clicking the accept button runs the host's handler, which calls Page.SaveValues.
	/// </summary>
	private void Ok()
	{
		((Button)host.AcceptButton).PerformClick();
	}

	/// <summary>Export shows the rule table name, its lookup button and label, and hides OverwriteRule; import the reverse.</summary>
	private void AssertRuleTableNameShown(bool shown)
	{
		Assert.Equal(!shown, Find<CheckBox>("OverwriteRule").Visible);
		Assert.Equal(shown, Find<TextBox>("DefaultRuleTableName").Visible);
		Assert.Equal(shown, Find<Button>("btnLookupRuleTable").Visible);
		Assert.Equal(shown, Find<Label>("label8").Visible);
	}

	[Fact]
	public void ImportPageOpensWithDefaultsAndHidesTheRuleTableName()
	{
		Open(PluginType.Import);
		// Ten items, one for each unit in UnitsFullVersionWithStandard; the first is sized as
		// millimetres, hence the "mm" label.
		Assert.Equal(10, Find<ComboBox>("UOM").Items.Count);
		Assert.Equal("Use Standard Unit in File", Find<ComboBox>("UOM").Text);
		Assert.Equal("0.5000", Find<TextBox>("ConnectionTolerance").Text);
		Assert.Equal("mm", Find<Label>("labelConnectionTolerance").Text);
		AssertRuleTableNameShown(false);
	}

	[Fact]
	public void ExportPageShowsStoredOptionsAndTheRuleTableName()
	{
		Store(ExportFolder, "NotchTolerance", "1");
		Store(ExportFolder, "UOM", "Inches");
		Store(ExportFolder, "DefaultRuleTableName", "RULES");
		Open(PluginType.Export);
		// The stored 1 is in millimetres and the unit is inches: 1 / 25.4 = 0.03937, shown as
		// 0.0394.
		Assert.Equal("0.0394", Find<TextBox>("NotchTolerance").Text);
		Assert.Equal("in", Find<Label>("labelNotchTolerance").Text);
		Assert.Equal("RULES", Find<TextBox>("DefaultRuleTableName").Text);
		AssertRuleTableNameShown(true);
	}

	[Fact]
	public void ChangingTheUnitRescalesBothTolerances()
	{
		Store(ImportFolder, "ConnectionTolerance", "0.5");
		Store(ImportFolder, "NotchTolerance", "2");
		Store(ImportFolder, "UOM", "Centimeters");
		Open(PluginType.Import);
		// 0.5 mm in centimetres is 0.05; switching to inches then gives 0.5 / 25.4 = 0.0197 and 2
		// / 25.4 = 0.0787.
		Assert.Equal("0.0500", Find<TextBox>("ConnectionTolerance").Text);
		Assert.Equal("cm", Find<Label>("labelConnectionTolerance").Text);
		Find<ComboBox>("UOM").SelectedValue = "Inches";
		Assert.Equal("0.0197", Find<TextBox>("ConnectionTolerance").Text);
		Assert.Equal("0.0787", Find<TextBox>("NotchTolerance").Text);
		Assert.Equal("in", Find<Label>("labelConnectionTolerance").Text);
		Assert.Equal("in", Find<Label>("labelNotchTolerance").Text);
	}

	[Fact]
	public void TolerancesAreCheckedInTheUnitShown()
	{
		Open(PluginType.Import);
		// In millimetres, 6 and text fail while 0.5 passes and is rewritten through the four-place
		// mask; for the notch tolerance 2.5 fails and 2 passes.
		Assert.NotEqual("", Enter("ConnectionTolerance", "6"));
		Assert.NotEqual("", Enter("ConnectionTolerance", "abc"));
		Assert.Equal("", Enter("ConnectionTolerance", "0.5"));
		Assert.Equal("0.5000", Find<TextBox>("ConnectionTolerance").Text);
		Assert.NotEqual("", Enter("NotchTolerance", "2.5"));
		Assert.Equal("", Enter("NotchTolerance", "2"));
	}

	[Fact]
	public void ToleranceLimitsFollowAChainOfUnitChanges()
	{
		Open(PluginType.Import);
		// After mm, cm, then inches, the limits are in inches: 1.0 in (25.4 mm) fails and 0.1 in
		// (2.54 mm) passes, while for the notch 0.1 in (2.54 mm) fails, as 2.5 mm did, and 0.07 in
		// (1.778 mm) passes.
		Find<ComboBox>("UOM").SelectedValue = "Centimeters";
		Find<ComboBox>("UOM").SelectedValue = "Inches";
		Assert.NotEqual("", Enter("ConnectionTolerance", "1.0"));
		Assert.Equal("", Enter("ConnectionTolerance", "0.1"));
		Assert.NotEqual("", Enter("NotchTolerance", "0.1"));
		Assert.Equal("", Enter("NotchTolerance", "0.07"));
	}

	[Fact]
	public void PieceNumberingEnablesItsBoxesAndChecksThem()
	{
		Open(PluginType.Import);
		// The digit boxes stay disabled until automatic numbering is checked; 5 digits pass but 2
		// and 11 fail, and 99999999 is the largest start number that passes.
		Assert.False(Find<TextBox>("NumberDigits").Enabled);
		Find<CheckBox>("AutomaticPieceNumbering").Checked = true;
		Assert.True(Find<TextBox>("NumberDigits").Enabled);
		Assert.True(Find<TextBox>("PieceStartNumber").Enabled);
		Assert.NotEqual("", Enter("NumberDigits", "2"));
		Assert.NotEqual("", Enter("NumberDigits", "11"));
		Assert.NotEqual("", Enter("NumberDigits", "abc"));
		Assert.Equal("", Enter("NumberDigits", "5"));
		Assert.NotEqual("", Enter("PieceStartNumber", "100000000"));
		Assert.Equal("", Enter("PieceStartNumber", "99999999"));
	}

	[Fact]
	public void ALayerValueLandsInItsRowAndIsSaved()
	{
		Open(PluginType.Import);
		ComboBox layers = Find<ComboBox>("Layers");
		// A value typed while row 15 is chosen stays with that row; the rejected "abc" never
		// replaces it, so coming back shows 12 again.
		layers.SelectedIndex = 15;
		Assert.Equal("80", Find<Label>("labelLayerNumber").Text);
		Assert.Equal("", Enter("txtLayerName", "12"));
		Assert.NotEqual("", Enter("txtLayerName", "abc"));
		layers.SelectedIndex = 22;
		Assert.Equal("87", Find<Label>("labelLayerNumber").Text);
		Assert.Equal("", Find<TextBox>("txtLayerName").Text);
		layers.SelectedIndex = 15;
		Assert.Equal("12", Find<TextBox>("txtLayerName").Text);
		// Table rows are saved one by one under the combo's name and the row index, so reopening
		// reads row 15 back.
		Ok();
		Open(PluginType.Import);
		Find<ComboBox>("Layers").SelectedIndex = 15;
		Assert.Equal("12", Find<TextBox>("txtLayerName").Text);
	}

	[Fact]
	public void LookupSetsTheRuleTableAndCancelChangesNothing()
	{
		string area = Path.Combine(Path.GetTempPath(), "device", "AREA");
		Directory.CreateDirectory(area);
		File.WriteAllText(Path.Combine(area, "RT1.rul"), "");
		Store(StorageFolder, "DefaultRuleTableNameStorage", area);
		Open(PluginType.Export);
		// Cancelling reports the stored storage area as where the browser opened and leaves the
		// name empty; choosing RT1.rul then gives the name without its extension.
		Assert.Equal("AREA", Browse(null));
		Assert.Equal("", Find<TextBox>("DefaultRuleTableName").Text);
		Browse("RT1.rul");
		Assert.Equal("RT1", Find<TextBox>("DefaultRuleTableName").Text);
		// Changing the registry after opening has no effect: Ok writes back the area the page read
		// when it opened.
		Store(StorageFolder, "DefaultRuleTableNameStorage", "elsewhere");
		Ok();
		Assert.Equal(area, Stored(StorageFolder, "DefaultRuleTableNameStorage"));
	}

	/// <summary>Clicks Lookup, then in the browser chooses the file, or cancels for null; gives the area it opened in.</summary>
	private string Browse(string file)
	{
		string opened = null;
		// The browser is modal and blocks PerformClick, so a UI-thread timer acts inside its
		// message loop; by the time PerformClick returns, opened has been set.
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += delegate
		{
			foreach (Form form in Application.OpenForms)
			{
				if (form.Text == "Open")
				{
					// Stopped first so that a later tick cannot act on the dialog a second time.
					timer.Stop();
					Control[] controls = new Control[form.Controls.Count];
					form.Controls.CopyTo(controls, 0);
					opened = Array.Find(controls, c => c.GetType().Name == "DirComboBox").Text;
					if (file == null)
					{
						form.Close();
						return;
					}
					// The file name goes into the last plain ComboBox, and the button titled
					// "Open" confirms it.
					Array.FindLast(controls, c => c.GetType() == typeof(ComboBox)).Text = file;
					((Button)Array.Find(controls, c => c.Text == "Open")).PerformClick();
					return;
				}
			}
		};
		timer.Start();
		Find<Button>("btnLookupRuleTable").PerformClick();
		return opened;
	}

	[Fact]
	public void RuleTableNameMustBeEmptyOrAnObjectName()
	{
		Open(PluginType.Export);
		// An empty name passes and a slash fails; single spaces between words pass on this page.
		Assert.Equal("", Enter("DefaultRuleTableName", ""));
		Assert.NotEqual("", Enter("DefaultRuleTableName", "bad/name"));
		Assert.Equal("", Enter("DefaultRuleTableName", "Rule table_1"));
	}

	[Fact]
	public void RestoreDefaultsShowsWhatAFirstOpenShows()
	{
		Store(StorageFolder, "DefaultRuleTableNameStorage", "elsewhere");
		Open(PluginType.Export);
		Find<ComboBox>("UOM").SelectedValue = "Inches";
		Enter("ConnectionTolerance", "0.1");
		Find<RadioButton>("AppendStyleNameToPieceName").Checked = true;
		Find<ComboBox>("Layers").SelectedIndex = 3;
		Enter("txtLayerName", "7");
		Find<Button>("RestoreDefaults").PerformClick();
		Assert.Equal("Use Standard Unit in File", Find<ComboBox>("UOM").Text);
		Assert.Equal("mm", Find<Label>("labelConnectionTolerance").Text);
		Assert.Equal("0.5000", Find<TextBox>("ConnectionTolerance").Text);
		Assert.True(Find<RadioButton>("PieceNameOnly").Checked);
		// Restoring defaults empties every layer row, so row 3's 7 is gone as well.
		Assert.Equal("1", Find<Label>("labelLayerNumber").Text);
		Assert.Equal("", Find<TextBox>("txtLayerName").Text);
		Find<ComboBox>("Layers").SelectedIndex = 3;
		Assert.Equal("", Find<TextBox>("txtLayerName").Text);
		Ok();
		// The storage area saved after a restore is the default area, not the one stored before
		// the page opened.
		Assert.Equal(Talnonex.AccuMarkUtils.DataInterface.GetDefaultStorage(), Stored(StorageFolder, "DefaultRuleTableNameStorage"));
	}

	[Fact]
	public void SaveStoresMillimetresAndReopensInTheChosenUnit()
	{
		Open(PluginType.Export);
		Find<ComboBox>("UOM").SelectedValue = "Inches";
		Enter("ConnectionTolerance", "0.1");
		Find<CheckBox>("chk_showLog").Checked = true;
		Ok();
		// 0.1 in is saved as 2.54 mm with four places, alongside the unit's name, and reopening
		// turns it back into 0.1000 in.
		Assert.Equal("2.5400", Stored(ExportFolder, "ConnectionTolerance"));
		Assert.Equal("Inches", Stored(ExportFolder, "UOM"));
		Open(PluginType.Export);
		Assert.Equal("0.1000", Find<TextBox>("ConnectionTolerance").Text);
		Assert.Equal("in", Find<Label>("labelConnectionTolerance").Text);
		Assert.True(Find<CheckBox>("chk_showLog").Checked);
	}
}
