using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Utils;

namespace Rallavik.UseTerm.Abstract.Store.DataSets
{
    /// <summary>
    /// One repository file per usage context and repository id, in the configured folder.
    /// </summary>
    public class DataSetRepositoryProvider : RepositoryProvider
    {
        private readonly Configuration_DataSetRepositoryProviderFilesFolder filesFolder;
        private readonly Dictionary<string, Repository> repositories = new Dictionary<string, Repository>();

        public DataSetRepositoryProvider(Configuration_DataSetRepositoryProviderFilesFolder filesFolder)
        {
            this.filesFolder = filesFolder;
        }

        /// <summary>
        /// The id of the repository joins both ids, so it is not empty even when the repository id
        /// is, as for an unsaved document.
        /// </summary>
        public Repository Get(string usageContextInfoId, string repositoryId)
        {
            string id = usageContextInfoId + "|" + repositoryId;
            Repository repository;
            if (!repositories.TryGetValue(id, out repository))
            {
                repository = new DataSetRepository(filesFolder.Get(), id);
                repositories.Add(id, repository);
            }
            return repository;
        }
    }
}
