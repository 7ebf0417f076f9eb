// Replaces Talnonex.Options.GUIOptions, the base of a plug-in's options page: it reads the page's
// options from the registry, restores their designer defaults and saves them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.RegistryKit;

namespace Talnonex.Options
{
	public class GUIOptions : UserControl
	{
		public delegate void TransformValuesDelegate();
		/// <summary>Raised by SaveValues before anything is stored.</summary>
		public event TransformValuesDelegate TransformValues;

		private const string ItemColumn = "Item";
		private const string ValueColumn = "Value";
		private readonly string RegistryFolder;
		private readonly Dictionary<Control, string> Defaults = new Dictionary<Control, string>();
		private readonly Dictionary<ComboBox, DataTable> Tables = new Dictionary<ComboBox, DataTable>();

		public GUIOptions(PluginType pluginType, string name)
		{
			PluginTypeDll = pluginType;
			RegistryFolder = @"Software\Talnonex\Conversion\Design\" + pluginType + @"\" + name;
		}

		public PluginType PluginTypeDll { get; set; }

		/// <summary>
		/// Remembers each option control's designer value as its default, then puts in what is
		/// stored. A combo box that holds its own items is bound to a table of them whose "Value"
		/// column holds each item's stored value.
		/// </summary>
		public void ReadValues()
		{
			foreach (Control control in OptionControls(this))
			{
				ComboBox combo = control as ComboBox;
				if (combo != null && combo.DataSource == null && combo.Items.Count > 0)
				{
					DataTable table = new DataTable();
					table.Columns.Add(ItemColumn);
					table.Columns.Add(ValueColumn);
					foreach (object item in combo.Items)
					{
						table.Rows.Add(Convert.ToString(item), Stored(RowName(combo, table.Rows.Count)));
					}
					combo.DisplayMember = ItemColumn;
					combo.ValueMember = ValueColumn;
					Tables[combo] = table;
				}
				else
				{
					Defaults[control] = ValueOf(control);
				}
			}
			PutValues(delegate(Control control)
			{
				string stored = Stored(control.Name);
				return stored.Length > 0 ? stored : Defaults[control];
			});
		}

		public void RestoreDefaultValues()
		{
			foreach (DataTable table in Tables.Values)
			{
				foreach (DataRow row in table.Rows)
				{
					row[ValueColumn] = string.Empty;
				}
			}
			PutValues(delegate(Control control) { return Defaults[control]; });
		}

		/// <summary>Called by the host when the user confirms the page.</summary>
		public void SaveValues()
		{
			if (TransformValues != null)
			{
				TransformValues();
			}
			foreach (Control control in Defaults.Keys)
			{
				RegistryWorker.SetRegistryStringValue(RegistryFolder, control.Name, ValueOf(control), true);
			}
			foreach (KeyValuePair<ComboBox, DataTable> pair in Tables)
			{
				for (int i = 0; i < pair.Value.Rows.Count; i++)
				{
					RegistryWorker.SetRegistryStringValue(RegistryFolder, RowName(pair.Key, i), Convert.ToString(pair.Value.Rows[i][ValueColumn]), true);
				}
			}
		}

		/// <summary>
		/// Combo boxes first, since a unit change rescales the text boxes; the tables are bound
		/// last and their first row chosen anew, so that what shows a row's value shows that row.
		/// </summary>
		private void PutValues(Func<Control, string> valueOf)
		{
			foreach (Control control in Defaults.Keys.OrderBy(c => c is ComboBox ? 0 : 1).ToList())
			{
				string value = valueOf(control);
				if (control is CheckBox)
				{
					((CheckBox)control).Checked = bool.Parse(value);
				}
				else if (control is RadioButton)
				{
					((RadioButton)control).Checked = bool.Parse(value);
				}
				else if (control is ComboBox && ((ComboBox)control).DataSource != null)
				{
					((ComboBox)control).SelectedValue = value;
				}
				else
				{
					control.Text = value;
				}
			}
			foreach (KeyValuePair<ComboBox, DataTable> pair in Tables)
			{
				pair.Key.DataSource = pair.Value;
				pair.Key.SelectedIndex = -1;
				pair.Key.SelectedIndex = 0;
			}
		}

		private static string ValueOf(Control control)
		{
			if (control is CheckBox)
			{
				return Convert.ToString(((CheckBox)control).Checked);
			}
			if (control is RadioButton)
			{
				return Convert.ToString(((RadioButton)control).Checked);
			}
			ComboBox combo = control as ComboBox;
			return combo != null && combo.DataSource != null ? Convert.ToString(combo.SelectedValue) : control.Text;
		}

		private string Stored(string valueName)
		{
			return RegistryWorker.GetRegistryStringValue(RegistryFolder, valueName);
		}

		private static string RowName(ComboBox combo, int row)
		{
			return combo.Name + "." + row;
		}

		/// <summary>Every named check box, radio button, text box and combo box, inside groups too.</summary>
		private static IEnumerable<Control> OptionControls(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control.Name.Length > 0 && (control is CheckBox || control is RadioButton || control is TextBox || control is ComboBox))
				{
					yield return control;
				}
				foreach (Control child in OptionControls(control))
				{
					yield return child;
				}
			}
		}
	}
}
