/*
 * Keeps the list of search scopes by joining scopes registered in code ("predefined") with scopes
 * read from configuration. The joined list is built on the first read of Scopes and cached.
 * Assigning Scopes writes back only the non-predefined scopes and replaces the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract.Utils;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
	public class ScopeManager
	{
		private readonly ConfigurationHelper configHelper;
		private IEnumerable<Scope> scopes;
		private Func<Scope> defaultScopeGetter;

		public Func<Scope> DefaultScopeGetter
		{
			get { return defaultScopeGetter; }
			set { defaultScopeGetter = value; }
		}

		public IEnumerable<Scope> PredefinedScopes
		{
			get { return predefinedScopes.Values; }
		}

		private Dictionary<string, Scope> predefinedScopes = new Dictionary<string, Scope>(3);

		public ScopeManager(
			ConfigurationHelper configHelper
			)
		{
			Preconditions.NotNull(configHelper, "configHelper");
			
			this.configHelper = configHelper;
		}

		public IEnumerable<Scope> Scopes
		{
			get
			{
				// The cache is built once, so scopes registered after the first read do not appear
				// until Scopes is assigned. Union also drops duplicates by Scope equality.
				if (scopes == null)
				{
					scopes = PredefinedScopes.Union(configHelper.Scopes).ToArray();
				}
				return scopes;
			}
			set
			{
				configHelper.Scopes = value.Where(s => !s.Predefined);
				scopes = value.ToArray();
			}
		}

		public Scope TryGetDefaultScope()
		{
			return DefaultScopeGetter != null ? DefaultScopeGetter.Invoke() : null;
		}

		public void RegisterPredefinedScopes(params Scope[] searchScopes)
		{
			foreach (var scope in searchScopes)
			{
				// Dictionary.Add throws ArgumentException if the same Key is registered twice.
				predefinedScopes.Add(scope.Key, scope);
			}
		}
	}
}
