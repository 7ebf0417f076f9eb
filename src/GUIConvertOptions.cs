/*
 * A Windows Forms options page for a conversion plugin that sets piece naming and numbering, layer
 * numbers, unit of measure, a default rule table, and connection and notch tolerances. The
 * constructor reads the rule table storage area from the registry and binds the unit list. It then
 * lets the base class load values and converts the two tolerance texts from the reference unit at
 * index 7 into the selected unit. While the page is open, each later unit change rescales those
 * texts from the previously selected unit to the new one, which is tracked in
 * OriginalSelectedIndex. The TransformValues handler scales them back to index 7 and writes the
 * storage area to the registry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Talnonex.ConversionUtility.DataTypes;
using Talnonex.Options;
using Talnonex.Utils;
using Talnonex.RegistryKit;
using Talnonex.AccuMarkUtils;

namespace ASTM_AAMA_Wrapper
{
	/// <summary>
	/// Options page built on GUIOptions; the plugin type given to the constructor decides which
	/// rule table controls stay visible.
	/// </summary>
	public class GUIConvertOptions : GUIOptions
	{
		#region Constants.
		/// <summary>
		/// Registry key that holds the default rule table storage area under the value name defined
		/// next.
		/// </summary>
		private const string StandDXF_ASTM_ImportRegistryFolder = @"Software\Talnonex\Conversion\Design\Import\StandardDXF-ASTM";
		private const string DefaultRuleTableNameStorageRegistryValue = @"DefaultRuleTableNameStorage";
		private const string StandardUOM = "Use Standard Unit in File";
		private const string StandardMetricUOM = "6";
		private const string StandardImperialUOM = "2";
		/// <summary>
		/// Connection tolerance limits in the reference unit, scaled to the selected unit during
		/// validation.
		/// </summary>
		private const double ConnectionTolMin = 0.0;
		private const double ConnectionTolMax = 5.0;
		/// <summary>
		/// Notch tolerance limits in the reference unit, scaled the same way as the connection
		/// limits.
		/// </summary>
		private const double NotchTolMin = 0.0;
		private const double NotchTolMax = 2.0;
		/// <summary>
		/// Four-decimal format used for both tolerance texts, so 0.25 is shown with four digits
		/// after the decimal point.
		/// </summary>
		private const string CharacterSizeMask = "{0:F4}";
		#endregion
		#region Fields.
		/// <summary>
		/// Storage area of the default rule table: taken from the registry or the default storage,
		/// changed by the lookup dialog and by restoring defaults, and written back in the
		/// TransformValues handler.
		/// </summary>
		private string DefaultRuleTableStorage;
		#endregion
		#region InterFace
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Abbreviation of the reference unit; tolerance validation skips scaling when the selected
		/// unit has it.
		/// </summary>
		private readonly string ReferenceUnits = Properties.Resources.mm;
		private System.Windows.Forms.CheckBox ImportRuleTable;
		private System.Windows.Forms.GroupBox GradedNest;
		private System.Windows.Forms.CheckBox AutomaticPieceNumbering;
		private System.Windows.Forms.TextBox PieceStartNumber;
		private System.Windows.Forms.TextBox NumberDigits;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox Naming;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox Layers;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtLayerName;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label labelLayerNumber;
		private System.Windows.Forms.ComboBox UOM;
		private System.Windows.Forms.CheckBox chk_showLog;
		private System.Windows.Forms.CheckBox chkImportAngledNotches;
		private System.Windows.Forms.CheckBox chkOverwriteStyleName;
		private System.Windows.Forms.TextBox txtTolerance;
		private System.Windows.Forms.CheckBox checkBoxReduceLectraNumbers;
		private ErrorProvider errorProviderASTM;
		private Button btnLookupRuleTable;
		private TextBox DefaultRuleTableName;
		private Label label8;
		private RadioButton PieceNameOnly;
		private RadioButton PrecedePieceNameWithStyleName;
		private RadioButton AppendStyleNameToPieceName;
		private Label labelConnectionTolerance;
		private TextBox ConnectionTolerance;
		private Label label3;
		private CheckBox OverwriteRule;
		private GroupBox TolerancesGroup;
		private Label ConnTolInfoLabel;
		private CheckBox CreateIntelligentSeams;
		private CheckBox MakePiecePerimeterFromSewLines;
		private Button RestoreDefaults;
		private Label NotchTolInfoLabel;
		private Label labelNotchTolerance;
		private Label label7;
		private TextBox NotchTolerance;
		private RadioButton rbOneGradedPiece;
		private RadioButton rbOnePiecePerSize;

		/// <summary>
		/// Returns the page itself as its options form.
		/// </summary>
		public GUIConvertOptions OptionsForm
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// The component container owns the error provider, so it is disposed before the base
		/// disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Index of the unit the tolerance texts are currently expressed in; it is the source row
		/// of the next conversion.
		/// </summary>
		int OriginalSelectedIndex;
		/// <summary>
		/// Factors indexed [from, to] in the order of the bound unit list: a value in unit i times
		/// [i, j] gives it in unit j.
		/// </summary>
		double[,] ConversionMatrix;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUIConvertOptions));
			this.ImportRuleTable = new System.Windows.Forms.CheckBox();
			this.GradedNest = new System.Windows.Forms.GroupBox();
			this.rbOneGradedPiece = new System.Windows.Forms.RadioButton();
			this.rbOnePiecePerSize = new System.Windows.Forms.RadioButton();
			this.btnLookupRuleTable = new System.Windows.Forms.Button();
			this.DefaultRuleTableName = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.checkBoxReduceLectraNumbers = new System.Windows.Forms.CheckBox();
			this.OverwriteRule = new System.Windows.Forms.CheckBox();
			this.RestoreDefaults = new System.Windows.Forms.Button();
			this.AutomaticPieceNumbering = new System.Windows.Forms.CheckBox();
			this.PieceStartNumber = new System.Windows.Forms.TextBox();
			this.NumberDigits = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.Naming = new System.Windows.Forms.GroupBox();
			this.PieceNameOnly = new System.Windows.Forms.RadioButton();
			this.PrecedePieceNameWithStyleName = new System.Windows.Forms.RadioButton();
			this.AppendStyleNameToPieceName = new System.Windows.Forms.RadioButton();
			this.chkOverwriteStyleName = new System.Windows.Forms.CheckBox();
			this.chk_showLog = new System.Windows.Forms.CheckBox();
			this.chkImportAngledNotches = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.UOM = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Layers = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtLayerName = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.CreateIntelligentSeams = new System.Windows.Forms.CheckBox();
			this.MakePiecePerimeterFromSewLines = new System.Windows.Forms.CheckBox();
			this.txtTolerance = new System.Windows.Forms.TextBox();
			this.labelLayerNumber = new System.Windows.Forms.Label();
			this.errorProviderASTM = new System.Windows.Forms.ErrorProvider(this.components);
			this.labelConnectionTolerance = new System.Windows.Forms.Label();
			this.ConnectionTolerance = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.TolerancesGroup = new System.Windows.Forms.GroupBox();
			this.NotchTolInfoLabel = new System.Windows.Forms.Label();
			this.ConnTolInfoLabel = new System.Windows.Forms.Label();
			this.labelNotchTolerance = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.NotchTolerance = new System.Windows.Forms.TextBox();
			this.GradedNest.SuspendLayout();
			this.Naming.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderASTM)).BeginInit();
			this.TolerancesGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// ImportRuleTable
			// 
			resources.ApplyResources(this.ImportRuleTable, "ImportRuleTable");
			this.ImportRuleTable.Name = "ImportRuleTable";
			this.ImportRuleTable.UseVisualStyleBackColor = true;
			// 
			// GradedNest
			// 
			this.GradedNest.Controls.Add(this.rbOneGradedPiece);
			this.GradedNest.Controls.Add(this.rbOnePiecePerSize);
			this.GradedNest.Controls.Add(this.btnLookupRuleTable);
			this.GradedNest.Controls.Add(this.DefaultRuleTableName);
			this.GradedNest.Controls.Add(this.label8);
			this.GradedNest.Controls.Add(this.checkBoxReduceLectraNumbers);
			this.GradedNest.Controls.Add(this.OverwriteRule);
			this.GradedNest.Controls.Add(this.ImportRuleTable);
			resources.ApplyResources(this.GradedNest, "GradedNest");
			this.GradedNest.Name = "GradedNest";
			this.GradedNest.TabStop = false;
			// 
			// rbOneGradedPiece
			// 
			resources.ApplyResources(this.rbOneGradedPiece, "rbOneGradedPiece");
			this.rbOneGradedPiece.Name = "rbOneGradedPiece";
			this.rbOneGradedPiece.TabStop = true;
			this.rbOneGradedPiece.UseVisualStyleBackColor = true;
			// 
			// rbOnePiecePerSize
			// 
			resources.ApplyResources(this.rbOnePiecePerSize, "rbOnePiecePerSize");
			this.rbOnePiecePerSize.Name = "rbOnePiecePerSize";
			this.rbOnePiecePerSize.TabStop = true;
			this.rbOnePiecePerSize.UseVisualStyleBackColor = true;
			// 
			// btnLookupRuleTable
			// 
			resources.ApplyResources(this.btnLookupRuleTable, "btnLookupRuleTable");
			this.btnLookupRuleTable.Name = "btnLookupRuleTable";
			this.btnLookupRuleTable.UseVisualStyleBackColor = true;
			this.btnLookupRuleTable.Click += new System.EventHandler(this.btnLookupRuleTable_Click);
			// 
			// DefaultRuleTableName
			// 
			resources.ApplyResources(this.DefaultRuleTableName, "DefaultRuleTableName");
			this.DefaultRuleTableName.Name = "DefaultRuleTableName";
			this.DefaultRuleTableName.Validating += new System.ComponentModel.CancelEventHandler(this.DefaultRuleTableName_Validating);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// checkBoxReduceLectraNumbers
			// 
			this.checkBoxReduceLectraNumbers.AutoEllipsis = true;
			resources.ApplyResources(this.checkBoxReduceLectraNumbers, "checkBoxReduceLectraNumbers");
			this.checkBoxReduceLectraNumbers.Name = "checkBoxReduceLectraNumbers";
			this.checkBoxReduceLectraNumbers.UseVisualStyleBackColor = true;
			// 
			// OverwriteRule
			// 
			resources.ApplyResources(this.OverwriteRule, "OverwriteRule");
			this.OverwriteRule.Name = "OverwriteRule";
			this.OverwriteRule.UseVisualStyleBackColor = true;
			// 
			// RestoreDefaults
			// 
			resources.ApplyResources(this.RestoreDefaults, "RestoreDefaults");
			this.RestoreDefaults.Name = "RestoreDefaults";
			this.RestoreDefaults.UseVisualStyleBackColor = true;
			this.RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
			// 
			// AutomaticPieceNumbering
			// 
			resources.ApplyResources(this.AutomaticPieceNumbering, "AutomaticPieceNumbering");
			this.AutomaticPieceNumbering.Name = "AutomaticPieceNumbering";
			this.AutomaticPieceNumbering.UseVisualStyleBackColor = true;
			this.AutomaticPieceNumbering.CheckedChanged += new System.EventHandler(this.AutomaticPieceNumbering_CheckedChanged);
			// 
			// PieceStartNumber
			// 
			resources.ApplyResources(this.PieceStartNumber, "PieceStartNumber");
			this.PieceStartNumber.Name = "PieceStartNumber";
			this.PieceStartNumber.Validating += new System.ComponentModel.CancelEventHandler(this.PieceStartNumber_Validating);
			// 
			// NumberDigits
			// 
			resources.ApplyResources(this.NumberDigits, "NumberDigits");
			this.NumberDigits.Name = "NumberDigits";
			this.NumberDigits.Validating += new System.ComponentModel.CancelEventHandler(this.NumberDigits_Validating);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// Naming
			// 
			this.Naming.Controls.Add(this.PieceNameOnly);
			this.Naming.Controls.Add(this.PrecedePieceNameWithStyleName);
			this.Naming.Controls.Add(this.AppendStyleNameToPieceName);
			this.Naming.Controls.Add(this.label2);
			this.Naming.Controls.Add(this.label1);
			this.Naming.Controls.Add(this.NumberDigits);
			this.Naming.Controls.Add(this.PieceStartNumber);
			this.Naming.Controls.Add(this.AutomaticPieceNumbering);
			resources.ApplyResources(this.Naming, "Naming");
			this.Naming.Name = "Naming";
			this.Naming.TabStop = false;
			// 
			// PieceNameOnly
			// 
			resources.ApplyResources(this.PieceNameOnly, "PieceNameOnly");
			this.PieceNameOnly.Name = "PieceNameOnly";
			this.PieceNameOnly.TabStop = true;
			this.PieceNameOnly.UseVisualStyleBackColor = true;
			// 
			// PrecedePieceNameWithStyleName
			// 
			resources.ApplyResources(this.PrecedePieceNameWithStyleName, "PrecedePieceNameWithStyleName");
			this.PrecedePieceNameWithStyleName.Name = "PrecedePieceNameWithStyleName";
			this.PrecedePieceNameWithStyleName.TabStop = true;
			this.PrecedePieceNameWithStyleName.UseVisualStyleBackColor = true;
			// 
			// AppendStyleNameToPieceName
			// 
			resources.ApplyResources(this.AppendStyleNameToPieceName, "AppendStyleNameToPieceName");
			this.AppendStyleNameToPieceName.Name = "AppendStyleNameToPieceName";
			this.AppendStyleNameToPieceName.TabStop = true;
			this.AppendStyleNameToPieceName.UseVisualStyleBackColor = true;
			// 
			// chkOverwriteStyleName
			// 
			resources.ApplyResources(this.chkOverwriteStyleName, "chkOverwriteStyleName");
			this.chkOverwriteStyleName.Name = "chkOverwriteStyleName";
			this.chkOverwriteStyleName.UseVisualStyleBackColor = true;
			// 
			// chk_showLog
			// 
			resources.ApplyResources(this.chk_showLog, "chk_showLog");
			this.chk_showLog.Name = "chk_showLog";
			this.chk_showLog.UseVisualStyleBackColor = true;
			// 
			// chkImportAngledNotches
			// 
			resources.ApplyResources(this.chkImportAngledNotches, "chkImportAngledNotches");
			this.chkImportAngledNotches.Name = "chkImportAngledNotches";
			this.chkImportAngledNotches.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.UOM);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			// 
			// UOM
			// 
			this.UOM.DropDownHeight = 166;
			this.UOM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.UOM.DropDownWidth = 196;
			this.UOM.FormattingEnabled = true;
			resources.ApplyResources(this.UOM, "UOM");
			this.UOM.Items.AddRange(new object[] {
            resources.GetString("UOM.Items"),
            resources.GetString("UOM.Items1"),
            resources.GetString("UOM.Items2"),
            resources.GetString("UOM.Items3"),
            resources.GetString("UOM.Items4"),
            resources.GetString("UOM.Items5"),
            resources.GetString("UOM.Items6"),
            resources.GetString("UOM.Items7"),
            resources.GetString("UOM.Items8"),
            resources.GetString("UOM.Items9")});
			this.UOM.Name = "UOM";
			this.UOM.SelectedIndexChanged += new System.EventHandler(this.UOM_SelectedIndexChanged);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// Layers
			// 
			this.Layers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Layers.FormattingEnabled = true;
			this.Layers.Items.AddRange(new object[] {
            resources.GetString("Layers.Items"),
            resources.GetString("Layers.Items1"),
            resources.GetString("Layers.Items2"),
            resources.GetString("Layers.Items3"),
            resources.GetString("Layers.Items4"),
            resources.GetString("Layers.Items5"),
            resources.GetString("Layers.Items6"),
            resources.GetString("Layers.Items7"),
            resources.GetString("Layers.Items8"),
            resources.GetString("Layers.Items9"),
            resources.GetString("Layers.Items10"),
            resources.GetString("Layers.Items11"),
            resources.GetString("Layers.Items12"),
            resources.GetString("Layers.Items13"),
            resources.GetString("Layers.Items14"),
            resources.GetString("Layers.Items15"),
            resources.GetString("Layers.Items16"),
            resources.GetString("Layers.Items17"),
            resources.GetString("Layers.Items18"),
            resources.GetString("Layers.Items19"),
            resources.GetString("Layers.Items20"),
            resources.GetString("Layers.Items21"),
            resources.GetString("Layers.Items22")});
			resources.ApplyResources(this.Layers, "Layers");
			this.Layers.Name = "Layers";
			this.Layers.SelectedIndexChanged += new System.EventHandler(this.Layers_SelectedIndexChanged);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// txtLayerName
			// 
			resources.ApplyResources(this.txtLayerName, "txtLayerName");
			this.txtLayerName.Name = "txtLayerName";
			this.txtLayerName.Validating += new System.ComponentModel.CancelEventHandler(this.txtLayerName_Validating);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.CreateIntelligentSeams);
			this.groupBox5.Controls.Add(this.MakePiecePerimeterFromSewLines);
			this.groupBox5.Controls.Add(this.chkImportAngledNotches);
			this.groupBox5.Controls.Add(this.chkOverwriteStyleName);
			this.groupBox5.Controls.Add(this.chk_showLog);
			this.groupBox5.Controls.Add(this.txtTolerance);
			this.groupBox5.Controls.Add(this.labelLayerNumber);
			this.groupBox5.Controls.Add(this.txtLayerName);
			this.groupBox5.Controls.Add(this.Layers);
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			// 
			// CreateIntelligentSeams
			// 
			resources.ApplyResources(this.CreateIntelligentSeams, "CreateIntelligentSeams");
			this.CreateIntelligentSeams.Name = "CreateIntelligentSeams";
			this.CreateIntelligentSeams.UseVisualStyleBackColor = true;
			// 
			// MakePiecePerimeterFromSewLines
			// 
			resources.ApplyResources(this.MakePiecePerimeterFromSewLines, "MakePiecePerimeterFromSewLines");
			this.MakePiecePerimeterFromSewLines.Name = "MakePiecePerimeterFromSewLines";
			this.MakePiecePerimeterFromSewLines.UseVisualStyleBackColor = true;
			// 
			// txtTolerance
			// 
			resources.ApplyResources(this.txtTolerance, "txtTolerance");
			this.txtTolerance.Name = "txtTolerance";
			// 
			// labelLayerNumber
			// 
			resources.ApplyResources(this.labelLayerNumber, "labelLayerNumber");
			this.labelLayerNumber.Name = "labelLayerNumber";
			// 
			// errorProviderASTM
			// 
			this.errorProviderASTM.ContainerControl = this;
			// 
			// labelConnectionTolerance
			// 
			resources.ApplyResources(this.labelConnectionTolerance, "labelConnectionTolerance");
			this.labelConnectionTolerance.Name = "labelConnectionTolerance";
			// 
			// ConnectionTolerance
			// 
			resources.ApplyResources(this.ConnectionTolerance, "ConnectionTolerance");
			this.ConnectionTolerance.Name = "ConnectionTolerance";
			this.ConnectionTolerance.Validating += new System.ComponentModel.CancelEventHandler(this.ConnectionTolerance_Validating);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// TolerancesGroup
			// 
			this.TolerancesGroup.Controls.Add(this.NotchTolInfoLabel);
			this.TolerancesGroup.Controls.Add(this.ConnTolInfoLabel);
			this.TolerancesGroup.Controls.Add(this.labelNotchTolerance);
			this.TolerancesGroup.Controls.Add(this.labelConnectionTolerance);
			this.TolerancesGroup.Controls.Add(this.label7);
			this.TolerancesGroup.Controls.Add(this.label3);
			this.TolerancesGroup.Controls.Add(this.NotchTolerance);
			this.TolerancesGroup.Controls.Add(this.ConnectionTolerance);
			resources.ApplyResources(this.TolerancesGroup, "TolerancesGroup");
			this.TolerancesGroup.Name = "TolerancesGroup";
			this.TolerancesGroup.TabStop = false;
			// 
			// NotchTolInfoLabel
			// 
			resources.ApplyResources(this.NotchTolInfoLabel, "NotchTolInfoLabel");
			this.NotchTolInfoLabel.Name = "NotchTolInfoLabel";
			// 
			// ConnTolInfoLabel
			// 
			resources.ApplyResources(this.ConnTolInfoLabel, "ConnTolInfoLabel");
			this.ConnTolInfoLabel.Name = "ConnTolInfoLabel";
			// 
			// labelNotchTolerance
			// 
			resources.ApplyResources(this.labelNotchTolerance, "labelNotchTolerance");
			this.labelNotchTolerance.Name = "labelNotchTolerance";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// NotchTolerance
			// 
			resources.ApplyResources(this.NotchTolerance, "NotchTolerance");
			this.NotchTolerance.Name = "NotchTolerance";
			this.NotchTolerance.Validating += new System.ComponentModel.CancelEventHandler(this.NotchTolerance_Validating);
			// 
			// GUIConvertOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.RestoreDefaults);
			this.Controls.Add(this.TolerancesGroup);
			this.Controls.Add(this.GradedNest);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.Naming);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox5);
			this.Name = "GUIConvertOptions";
			this.GradedNest.ResumeLayout(false);
			this.GradedNest.PerformLayout();
			this.Naming.ResumeLayout(false);
			this.Naming.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProviderASTM)).EndInit();
			this.TolerancesGroup.ResumeLayout(false);
			this.TolerancesGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		#endregion
		public GUIConvertOptions(Talnonex.ConversionUtility.DataTypes.PluginType pt) : base(pt, "ASTM_AAMA_Wrapper")
		{
      // Any exception during setup is written to the console and not rethrown.
      try
      {
          // before the form is inicialized set the value of the DefaultRuleTableStorage
          if (string.IsNullOrEmpty(Talnonex.RegistryKit.DCURegistryItems.DCUImportStorage))
          {
              // The shared import storage is filled only while it is still empty.
              Talnonex.RegistryKit.DCURegistryItems.DCUImportStorage = Talnonex.AccuMarkUtils.DataInterface.GetDefaultStorage();
          }
          DefaultRuleTableStorage = Convert.ToString(Talnonex.RegistryKit.RegistryWorker.GetRegistryStringValue(StandDXF_ASTM_ImportRegistryFolder, DefaultRuleTableNameStorageRegistryValue));

          if (string.IsNullOrEmpty(DefaultRuleTableStorage))
          {
              DefaultRuleTableStorage = Talnonex.AccuMarkUtils.DataInterface.GetDefaultStorage();
          }
          base.TransformValues += new Talnonex.Options.GUIOptions.TransformValuesDelegate(GUIConvertOptions_TransformValues);
          InitializeComponent();
          base.PluginTypeDll = pt;

          // Zero here makes the first unit change event only count itself instead of rescaling the
          // tolerance texts.
          LoadingUOMComboCounter = 0;

          // Reading of Unit of Measure controls
          Unit[] LoadedUnits = Talnonex.Utils.Conversion.UnitsFullVersionWithStandard;
          ConversionMatrix = Conversion.CreateDataMatrix(LoadedUnits);
          this.UOM.DisplayMember = "UnitName";
          this.UOM.ValueMember = "UnitName";
          // Binding the array makes every item a Unit, which the handlers cast from SelectedItem.
          this.UOM.DataSource = LoadedUnits;

          // The tolerance texts loaded here are treated as values in the reference unit and
          // converted below.
          ReadValues();
          // Called directly so the enabled state of the numbering boxes matches the loaded
          // checkbox.
          AutomaticPieceNumbering_CheckedChanged(null, null);
          // Set to 7 for now so the coefficient converts from the reference unit; with no unit
          // selected it uses [7, 7].
          OriginalSelectedIndex = 7;
          CurrentCoeficient = ConversionMatrix[OriginalSelectedIndex, this.UOM.SelectedIndex > -1 ? this.UOM.SelectedIndex : OriginalSelectedIndex];
          decimal d;
          if (!string.IsNullOrEmpty(ConnectionTolerance.Text))
          {
              // For example, 2.5 with a coefficient of 0.1 becomes 0.25 and is shown as 0.2500.
              d = Convert.ToDecimal(Convert.ToDouble(ConnectionTolerance.Text) * CurrentCoeficient);

              ConnectionTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
          }
          if (!string.IsNullOrEmpty(NotchTolerance.Text))
          {
              d = Convert.ToDecimal(Convert.ToDouble(NotchTolerance.Text) * CurrentCoeficient);

              NotchTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
          }
          // From here on, unit changes convert from the selected unit.
          OriginalSelectedIndex = this.UOM.SelectedIndex;
          
          // Export hides only OverwriteRule; every other plugin type hides the rule table name
          // box, its lookup button and its label.
          if (base.PluginTypeDll == PluginType.Export)
          {
              OverwriteRule.Visible = false;
          }
          else
          {              
              DefaultRuleTableName.Visible =
                  btnLookupRuleTable.Visible =
                  label8.Visible = false;
          }

      }
      catch (Exception ex)
      {

          System.Console.WriteLine(ex.Message);
      }
		}
    
    #region Control setting events.
		private void RestoreDefaults_Click(object sender, EventArgs e)
		{
            // The base reset covers the controls; the storage area is held by no control, so it is
            // reset separately.
            RestoreDefaultValues();
            DefaultRuleTableStorage = Talnonex.AccuMarkUtils.DataInterface.GetDefaultStorage();
		}

		private void GUIConvertOptions_TransformValues()
		{
			int StandardIndex = 7;

			// Uses [selected, 7], the reverse of the constructor's [7, selected], so the texts
			// return to the reference unit.
			CurrentCoeficient = ConversionMatrix[this.UOM.SelectedIndex, StandardIndex];
			decimal d;
			if (!string.IsNullOrEmpty(ConnectionTolerance.Text))
			{
				d = Convert.ToDecimal(Convert.ToDouble(ConnectionTolerance.Text) * CurrentCoeficient);
				ConnectionTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
			}
			if (!string.IsNullOrEmpty(NotchTolerance.Text))
			{
				d = Convert.ToDecimal(Convert.ToDouble(NotchTolerance.Text) * CurrentCoeficient);
				NotchTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
			}
            // The storage area is persisted here, so a change made by lookup or restore is written
            // only when this handler runs.
            Talnonex.RegistryKit.RegistryWorker.SetRegistryStringValue(StandDXF_ASTM_ImportRegistryFolder,
                DefaultRuleTableNameStorageRegistryValue, DefaultRuleTableStorage, true);
		}

		private void Layers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indices 0 to 14 show 1 to 15; higher ones add 65, so index 15 shows 80 and index 22
			// shows 87.
			if (Layers.SelectedIndex > 14)
			{
				labelLayerNumber.Text = Convert.ToString(Layers.SelectedIndex + 65);
			}
			else
			{
				labelLayerNumber.Text = Convert.ToString(Layers.SelectedIndex + 1);
			}
			// Copies the selected item's value into the editable layer box.
			txtLayerName.Text = Convert.ToString(Layers.SelectedValue);
		}

		private void AutomaticPieceNumbering_CheckedChanged(object sender, System.EventArgs e)
		{
			// Start number and digit count can be edited only while automatic numbering is
			// checked.
			PieceStartNumber.Enabled = AutomaticPieceNumbering.Checked;
			NumberDigits.Enabled = AutomaticPieceNumbering.Checked;
		}
		private void PieceStartNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Accepts integers from 0 to 99999999; the event args go to the validator, which
			// reports through the page's error provider.
			FormValidator.ValidateFormIntegerNumberInput(PieceStartNumber, 0, 99999999, errorProviderASTM, e, false);
		}
        
		private void NumberDigits_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The digit count must be an integer from 3 to 10.
			FormValidator.ValidateFormIntegerNumberInput(NumberDigits, 3, 10, errorProviderASTM, e, false);
		}

		private void txtLayerName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool bValid = FormValidator.ValidateFormIntegerNumberInput(txtLayerName, 0, 999999, errorProviderASTM, e, false);

			// Only a valid entry is written to the Value column of the selected row; the index is
			// saved before the data source is reassigned and set again afterwards.
			if (bValid)
			{
				DataTable dtLayers = Layers.DataSource as DataTable;
				int SelectedItem = Layers.SelectedIndex;
				dtLayers.Rows[SelectedItem]["Value"] = txtLayerName.Text;
				Layers.DataSource = dtLayers;
				Layers.SelectedIndex = SelectedItem;
			}
		}

		private void btnLookupRuleTable_Click(object sender, EventArgs e)
		{
			// The dialog opens at the device and area split from the current storage string.
			StorageArea area = StorageAreas.SplitStorageArea(DefaultRuleTableStorage);
			AccumarkDialogResult result = DataInterface.AMFileOpenDialog(Properties.Resources.Open,
				2097152u, area.SD, area.SA, string.Empty, string.Empty,
				false, false, base.Handle);
			// With at least one selection, the storage becomes the chosen device and area, and the
			// name becomes the first selected object; any error on the name box is then cleared.
			if (result.count > 0)
			{
				DefaultRuleTableStorage = StorageAreas.MergeStorageArea(result.device, result.storage);
				DefaultRuleTableName.Text = Convert.ToString(result.selectedObjects[0]);
				errorProviderASTM.SetError(DefaultRuleTableName, string.Empty);
			}
		}

		private void DefaultRuleTableName_Validating(object sender, CancelEventArgs e)
		{
			// An empty rule table name is accepted without validation.
			if (DefaultRuleTableName.Text.Length > 0)
			{
				Talnonex.AccuMarkUtils.FormValidator.ValidateRuleTableInput(DefaultRuleTableName, errorProviderASTM, e, false, 
					ConvertDirection.Unknown, true);
			}
		}

		private void ConnectionTolerance_Validating(object sender, CancelEventArgs e)
		{
			Unit CurrUnit = (Unit)this.UOM.SelectedItem;
			double min = ConnectionTolMin;
			double max = ConnectionTolMax;
			// Limits are defined in ReferenceUnits (unit index 7). In any other unit they are scaled
			// from index 7 to the selected unit: 5.0 mm in centimetres allows up to 0.5.
			if (CurrUnit.Abbreviation != ReferenceUnits)
			{
				min *= ConversionMatrix[7, this.UOM.SelectedIndex];
				max *= ConversionMatrix[7, this.UOM.SelectedIndex];

			}
			// The range check uses the same four-decimal mask as the displayed text.
			FormValidator.ValidateFormRealNumberInput(ConnectionTolerance, CharacterSizeMask, min, max, errorProviderASTM, e);
		}

		private void NotchTolerance_Validating(object sender, CancelEventArgs e)
		{
			Unit CurrUnit = (Unit)this.UOM.SelectedItem;
			double min = NotchTolMin;
			double max = NotchTolMax;
			// Same scaling as for the connection tolerance, applied to the 0 to 2.0 range.
			if (CurrUnit.Abbreviation != ReferenceUnits)
			{
				min *= ConversionMatrix[7, this.UOM.SelectedIndex];
				max *= ConversionMatrix[7, this.UOM.SelectedIndex];

			}
			FormValidator.ValidateFormRealNumberInput(NotchTolerance, CharacterSizeMask, min, max, errorProviderASTM, e);
		}

		/// <summary>
		/// Coefficient last applied to the tolerance texts.
		/// </summary>
		double CurrentCoeficient;
		/// <summary>
		/// Counts ignored unit change events; only whether it is above zero matters.
		/// </summary>
		int LoadingUOMComboCounter;
		private void UOM_SelectedIndexChanged(object sender, EventArgs e)
		{
			Unit CurrUnit = (Unit)this.UOM.SelectedItem;
			// The coefficient from the previously selected unit to the new one.
			CurrentCoeficient = ConversionMatrix[OriginalSelectedIndex, this.UOM.SelectedIndex];
			// The first event only increments the counter; later events with a valid selection
			// rescale both texts and make the new unit the source of the next conversion.
			if ((LoadingUOMComboCounter > 0) && (this.UOM.SelectedIndex > -1))
			{
				decimal d;
				if (!string.IsNullOrEmpty(ConnectionTolerance.Text))
				{
					d = Convert.ToDecimal(Convert.ToDouble(ConnectionTolerance.Text) * CurrentCoeficient);

					ConnectionTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
				}
				if (!string.IsNullOrEmpty(NotchTolerance.Text))
				{
					d = Convert.ToDecimal(Convert.ToDouble(NotchTolerance.Text) * CurrentCoeficient);
					NotchTolerance.Text = string.Format(CharacterSizeMask, decimal.Round(d, 4));
				}
				OriginalSelectedIndex = this.UOM.SelectedIndex;
			}
			else
			{
				LoadingUOMComboCounter++;
			}
			// Both unit labels follow the selected unit's abbreviation, whether or not the texts
			// were converted.
			this.labelConnectionTolerance.Text = CurrUnit.Abbreviation;
			this.labelNotchTolerance.Text = CurrUnit.Abbreviation;
		}
		#endregion
	}
}
