// Replaces Talnonex.AccuMarkUtils: storage areas and the form validators. The CAD system's object
// browser (AMFileOpenDialog) is not rebuilt: its stand-in is a plain file dialog.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.AccuMarkUtils
{
	/// <summary>A storage area: SD is the device (the folder that holds the area), SA the area's name.</summary>
	public class StorageArea
	{
		public string SD;
		public string SA;
	}

	public class AccumarkDialogResult
	{
		public int count;
		public string device;
		public string storage;
		public string[] selectedObjects;
	}

	public static class StorageAreas
	{
		public static StorageArea SplitStorageArea(string path)
		{
			string area = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			return new StorageArea { SD = Path.GetDirectoryName(area), SA = Path.GetFileName(area) };
		}

		public static string MergeStorageArea(string device, string area)
		{
			return Path.Combine(device, area);
		}
	}

	public static class DataInterface
	{
		/// <summary>Stand-in for the CAD system's default storage area: one folder under the user's home.</summary>
		public static string GetDefaultStorage()
		{
			string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return Directory.CreateDirectory(Path.Combine(home, "UserRoot", "Storage", "DATA")).FullName;
		}

		/// <summary>
		/// Stand-in for the CAD system's object browser: a file dialog opening in the storage area.
		/// Each chosen file is an object, named by its file name without the extension; every file
		/// is shown, whatever the object types asked for.
		/// </summary>
		public static AccumarkDialogResult AMFileOpenDialog(string title, uint objectTypes, string device, string storage,
			string initialName, string filter, bool multiSelect, bool showReadOnly, IntPtr owner)
		{
			AccumarkDialogResult result = new AccumarkDialogResult();
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = title;
				dialog.InitialDirectory = StorageAreas.MergeStorageArea(device, storage);
				dialog.FileName = initialName;
				if (filter.Length > 0)
				{
					dialog.Filter = filter;
				}
				dialog.Multiselect = multiSelect;
				dialog.ShowReadOnly = showReadOnly;
				if (dialog.ShowDialog(Control.FromHandle(owner)) == DialogResult.OK)
				{
					StorageArea area = StorageAreas.SplitStorageArea(Path.GetDirectoryName(dialog.FileName));
					result.count = dialog.FileNames.Length;
					result.device = area.SD;
					result.storage = area.SA;
					result.selectedObjects = dialog.FileNames.Select(Path.GetFileNameWithoutExtension).ToArray();
				}
			}
			return result;
		}
	}

	public static class FormValidator
	{
		/// <summary>A whole number from min to max; with allowEmpty an empty box passes too.</summary>
		public static bool ValidateFormIntegerNumberInput(TextBox box, int min, int max, ErrorProvider errorProvider, CancelEventArgs e, bool allowEmpty)
		{
			int value;
			bool valid = (allowEmpty && box.Text.Length == 0) || (int.TryParse(box.Text, out value) && value >= min && value <= max);
			return Report(box, valid, string.Format("Enter a whole number from {0} to {1}.", min, max), errorProvider, e);
		}

		/// <summary>A number from min to max, then rewritten through the mask.</summary>
		public static bool ValidateFormRealNumberInput(TextBox box, string mask, double min, double max, ErrorProvider errorProvider, CancelEventArgs e)
		{
			double value;
			bool valid = double.TryParse(box.Text, out value) && value >= min && value <= max;
			if (valid)
			{
				box.Text = string.Format(mask, value);
			}
			return Report(box, valid, string.Format("Enter a number from {0} to {1}.", string.Format(mask, min), string.Format(mask, max)), errorProvider, e);
		}

		/// <summary>
		/// The stand-in's rule for an object name, the same in every direction: 1 to 32 letters,
		/// digits, '_', '-' or '.', with single spaces between them where allowSpaces is set; with
		/// allowEmpty an empty box passes too.
		/// </summary>
		public static bool ValidateRuleTableInput(TextBox box, ErrorProvider errorProvider, CancelEventArgs e, bool allowEmpty,
			ConvertDirection direction, bool allowSpaces)
		{
			string name = box.Text;
			string pattern = allowSpaces ? @"^[\w.-]+( [\w.-]+)*$" : @"^[\w.-]+$";
			bool valid = (allowEmpty && name.Length == 0) || (name.Length <= 32 && Regex.IsMatch(name, pattern));
			return Report(box, valid, "Enter a rule table name of up to 32 letters, digits, '_', '-' or '.'" + (allowSpaces ? ", spaces between them allowed." : "."), errorProvider, e);
		}

		/// <summary>Clears the box's error when valid; else sets it and cancels the focus change.</summary>
		private static bool Report(Control box, bool valid, string expected, ErrorProvider errorProvider, CancelEventArgs e)
		{
			errorProvider.SetError(box, valid ? string.Empty : expected);
			if (!valid)
			{
				e.Cancel = true;
			}
			return valid;
		}
	}
}
