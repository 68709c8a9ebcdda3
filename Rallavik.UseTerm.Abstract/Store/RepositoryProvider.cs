/*
 * Looks up a Repository by usage context info id and repository id.
 */
namespace Rallavik.UseTerm.Abstract.Store
{
    public interface RepositoryProvider
    {
        Repository Get(string usageContextInfoId, string repositoryId);
    }
}
