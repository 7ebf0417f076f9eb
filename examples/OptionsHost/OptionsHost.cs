// Stand-in for the conversion utility that loads the plug-in: "OptionsHost import|export" shows the
// plug-in's options page with OK, which has the page save, and Cancel, which does not.
using System;
using System.Windows.Forms;
using ASTM_AAMA_Wrapper;
using Talnonex.ConversionUtility.DataTypes;

namespace OptionsHost
{
	public class OptionsHost : Form
	{
		public readonly GUIConvertOptions Page;

		public OptionsHost(PluginType pluginType)
		{
			Page = new GUIConvertOptions(pluginType);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, CausesValidation = false };
			ok.Click += delegate { Page.SaveValues(); };
			ok.SetBounds(Page.Width - 170, Page.Height + 8, 75, 25);
			cancel.SetBounds(Page.Width - 87, Page.Height + 8, 75, 25);
			Text = "ASTM/AAMA DXF " + pluginType + " options";
			ClientSize = new System.Drawing.Size(Page.Width, Page.Height + 41);
			Controls.AddRange(new Control[] { Page.OptionsForm, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		[STAThread]
		public static int Main(string[] args)
		{
			PluginType pluginType;
			if (args.Length != 1 || !Enum.TryParse(args[0], true, out pluginType))
			{
				Console.Error.WriteLine("usage: OptionsHost import|export");
				return 2;
			}
			Application.EnableVisualStyles();
			new OptionsHost(pluginType).ShowDialog();
			return 0;
		}
	}
}
