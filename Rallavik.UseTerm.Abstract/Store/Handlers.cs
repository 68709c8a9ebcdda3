/*
 * Supplies callbacks that report store events to the user through the UserInformer; the
 * duplicate-term callback posts a warning with a hyperlink to the term's URI and its location.
 */
using System;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;

namespace Rallavik.UseTerm.Abstract.Store
{
	public class Handlers
	{
		private readonly UserInformer userInformer;

		public Handlers(UserInformer userInformer)
		{
			this.userInformer = userInformer;
		}

		public Action<Term> HandlerOnDuplicateFound
		{
			get
			{
				// Each read of the property returns a new delegate; invoking it adds the warning
				// and brings the error dialog to the front.
				return
					t => userInformer.AddMessage(new LogPaneMessage
					                     	{
					                     		Severity = LogPaneMessageSeverities.Warning,
					                     		Text =
					                     			new MultilingualFormattedString(MLResources.DuplicateTermIsFound,
					                     			                                "term", LogPaneMessage.CreateHyperlink(t.GetUri().ToString(), t.Name),
					                     			                                "location", t.Location).ToString()
					                     	});
			}
		}
	}
}
