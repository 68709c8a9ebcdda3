/*
 * Generic store for named settings; Get takes a default value, which is itself default(T) when
 * omitted.
 */
using Rallavik.UseTerm.Abstract.UsageContexts;

namespace Rallavik.UseTerm.Abstract.Settings
{
    public interface CurrentUsageContextSettings
    {
        void Set<T>(string name, T value);
        T Get<T>(string name, T defaultValue = default(T));
    }
}
