/*
 * Exposes the current Location both as a property and through a try-pattern method.
 */
namespace Rallavik.UseTerm.Abstract.Documents.Storages
{
    public interface CurrentFolderProvider
    {
        Location CurrentLocation { get; }

        bool TryGetCurrentLocation(out Location location);
    }
}
