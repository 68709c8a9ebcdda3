/*
 * Lets the user edit a list of folder paths in a grid, one path per row in the first column, with
 * an image-button column that opens a folder picker. Paths are loaded from a ScopeViewItem's
 * settings in sorted order and saved back as the non-empty paths. Each row shows an error text
 * when its path is not an existing directory. A binding on the active row keeps the delete button
 * enabled only for a real, non-placeholder row.
 */
using System;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using CommonServiceLocator;
namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
	public partial class EditableFolderList : UserControl, ScopeViewSettingsEditor
	{
		private HasValue<DataGridViewRow> activeRowHV;

		public EditableFolderList()
		{
			InitializeComponent();
			multilingualExtenderProvider1.SetResourceKey(pathColumn, "UI_Path");
			multilingualExtenderProvider1.SetResourceKey(deleteButton, "UI_Delete");
			multilingualExtenderProvider1.ResourceManager = Resources.ResourceManager;
			selectFolderColumn.Bitmap = Resources.EditFolder;
			// Re-checks a row's path each time the user leaves that row.
			dataGridView1.RowValidating += (sender, e) => RefreshRowErrorText(dataGridView1.Rows[e.RowIndex]);
			activeRowHV = dataGridView1.ActiveRowHV();
			// The delete button is enabled only while an active row exists and it is not the
			// grid's placeholder new row.
			activeRowHV.Transform(row => row != null && !row.IsNewRow).BindTo(deleteButton.EnabledHV()).PushForwardNow();
		}

		public string[] Paths
		{
			get
			{
				// Skips the placeholder row and blank paths, so an empty row is never saved.
				return
					dataGridView1.Rows.Cast<DataGridViewRow>()
						.Where(r => !r.IsNewRow)
						.Select(r => r.GetPath())
						.Where(path => !string.IsNullOrEmpty(path))
						.ToArray();
			}
			set
			{
				// Rows are rebuilt in sorted order, so {"D:\b", "C:\a"} becomes "C:\a" then
				// "D:\b". A null value leaves the grid empty.
				dataGridView1.Rows.Clear();
				if (value != null)
				{
					foreach (var path in value.OrderBy(c => c))
					{
						var r = dataGridView1.Rows[dataGridView1.Rows.Add(path)];
						RefreshRowErrorText(r);
					}
				}
			}
		}

		public void LoadSettings(ScopeViewItem from)
		{
			Paths = from.GetSettings<string[]>();
		}

		public void SaveSettings(ScopeViewItem to)
		{
			// commit current cell iff any
			if ( dataGridView1.IsCurrentCellInEditMode)
			{
				// Without this, text still being typed in a cell would not yet be in the cell's
				// value and would be missing from Paths.
				dataGridView1.EndEdit();
			}
			to.SetSettings(Paths);
		}

		private void RefreshRowErrorText(DataGridViewRow row)
		{
			try
			{
				// An empty path gets no error. A missing directory, or any exception during the
				// check, sets the error text.
				var path = row.GetPath();
				// Verify that the path exists
				row.ErrorText = !string.IsNullOrEmpty(path) && !System.IO.Directory.Exists(path) ? MLResources.Error_CannotAccessFolder.ToString() : null;
			}
			catch (Exception)
			{
				row.ErrorText = MLResources.Error_CannotAccessFolder.ToString();
			}
		}

		/// <summary>
		/// Lazy, so the service locator is queried only on the first folder-picker click.
		/// </summary>
		private Lazy<CurrentFolderProvider> currentFolderProvider = new Lazy<CurrentFolderProvider>(() => ServiceLocator.Current.GetInstance<CurrentFolderProvider>());

		void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// Column 1 is the folder-picker column; clicks in the path column are ignored.
			if (e.ColumnIndex != 1)
				return;
			var row = dataGridView1.Rows[e.RowIndex];
			var currentPath = row.GetPath();
			Location currentSearchFolderLocation;
			// An empty row's dialog starts at the current location, but only when that location's
			// Type is "FileSystem".
			if (string.IsNullOrEmpty(currentPath) && currentFolderProvider.Value.TryGetCurrentLocation(out currentSearchFolderLocation))
			{
				if (currentSearchFolderLocation.Type == "FileSystem")
				{
					currentPath = currentSearchFolderLocation.ToString();
				}
			}
			folderBrowserDialog1.SelectedPath = currentPath; // null -> default value		
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				// Makes the path cell current and runs an edit commit on it before the picked path
				// is written into it.
				dataGridView1.CurrentCell = row.GetPathCell();

				dataGridView1.BeginEdit(false);
				dataGridView1.NotifyCurrentCellDirty(true);
				dataGridView1.EndEdit();
				dataGridView1.NotifyCurrentCellDirty(false);

				row.SetPath(folderBrowserDialog1.SelectedPath);
				// The active row object may be the same, so the binding is told to re-evaluate the
				// delete button by hand.
				activeRowHV.NotifyChanged();
				RefreshRowErrorText(dataGridView1.Rows[e.RowIndex]);
			}
		}
		private void deleteButton_Click(object sender, EventArgs e)
		{
			UIRoutines.MayDo(
				UIRoutines.ActiveRow(dataGridView1),
				row => {
					// The placeholder new row is never removed.
					if ( !row.IsNewRow) {
						dataGridView1.Rows.Remove(row);
					}
				});
		}

	}

	/// <summary>
	/// Column 0 holds the path; these helpers keep that index in one place.
	/// </summary>
	internal static class EditableFolderListExtensionMethods
	{
		public static string GetPath(this DataGridViewRow row)
		{
			return (string)row.Cells[0].Value;
		}
		public static void SetPath(this DataGridViewRow row, string value)
		{
			row.Cells[0].Value = value;
		}
		public static DataGridViewCell GetPathCell(this DataGridViewRow row)
		{
			return row.Cells[0];
		}
	}

}
