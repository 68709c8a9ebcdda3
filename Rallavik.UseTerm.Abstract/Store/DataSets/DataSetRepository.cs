/*
 * Stores terms as XML through a typed DataSet file. The file name is derived from the repository
 * id. The term table is loaded lazily on first use, or starts empty when no file exists. SaveAll
 * builds a fresh table from the given terms, writes it over the file and then replaces the cached
 * table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.Store.DataSets
{
	public class DataSetRepository : Repository
	{
		private readonly string filesFolder;
		private readonly string repositoryId;
		private readonly string filePath;
		private DataSet1.TermDataTable table;
		private UserInformer userInformer;

		private DataSet1.TermDataTable Table
		{
			get
			{
				if (table == null)
				{
					table = LoadOrCreateTable();
				}
				return table;
			}
			set { table = value; }
		}

		public DataSetRepository(string filesFolder, string repositoryId)
		{
			Preconditions.NotEmpty(filesFolder, "filesFolder");
			Preconditions.NotEmpty(repositoryId, "repositoryId");

			this.filesFolder = filesFolder;
			this.repositoryId = repositoryId;

			// The name joins two hash codes. For id "abcd", Substring(2) is "cd", giving "<hash of
			// cd>-<hash of abcd>".
			string fileName = repositoryId.Substring(repositoryId.Length/2).GetHashCode() + "-" + repositoryId.GetHashCode();
			filePath = Path.Combine(filesFolder, fileName);
		}

		private void EnsureFilesFolderExists()
		{
			if (!Directory.Exists(filesFolder))
			{
				Directory.CreateDirectory(filesFolder);
			}
		}

		public IEnumerable<Term> GetAll()
		{
			// The rows are enumerated straight from the cached table, which is loaded on first
			// access.
			return Table.Rows.Cast<Term>();
		}

		public void SaveAll(IEnumerable<Term> terms, Action<Term> handlerOnDuplicateFound)
		{
			Preconditions.NotNull(terms, "terms");
			Preconditions.NotNull(handlerOnDuplicateFound, "handlerOnDuplicateFound");

			// The folder must exist before WriteXml can create the file inside it.
			EnsureFilesFolderExists();

			var dataSet = new DataSet1();
			var termTable = dataSet.Term;
			termTable.BeginLoadData();

			foreach (var term in terms)
			{
				// A term whose Id already appears earlier in this batch is not added; it goes to
				// the handler, so only the first occurrence is stored.
				if (termTable.FindById(term.Id) == null)
				{
					var termRow = (DataSet1.TermRow) termTable.NewRow();
					termRow.CopyFrom(term);
					termTable.AddTermRow(termRow);
				}
				else
				{
					handlerOnDuplicateFound(term);
				}
			}

			termTable.EndLoadData();
			// The file is written before the cache is swapped. If WriteXml throws, the previously
			// loaded table stays in use.
			dataSet.WriteXml(filePath);
			table = termTable;
		}

		public bool IsEmpty()
		{
			return Table.Rows.Count == 0;
		}

		public bool TryGetById(string id, out Term term)
		{
			term = Table.FindById(id);
			return term != null;
		}

		private DataSet1.TermDataTable LoadOrCreateTable()
		{
			var ds = new DataSet1();
			if (File.Exists(filePath))
			{
				ds.ReadXml(filePath);
			}
			return ds.Term;
		}
	}
}
