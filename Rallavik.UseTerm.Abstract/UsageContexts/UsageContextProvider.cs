/*
 * Exposes the current UsageContext and a CanContextBeIdentified flag.
 */
namespace Rallavik.UseTerm.Abstract.UsageContexts
{
    public interface UsageContextProvider
    {
        bool CanContextBeIdentified { get; }

        UsageContext Current { get; }
    }
}
