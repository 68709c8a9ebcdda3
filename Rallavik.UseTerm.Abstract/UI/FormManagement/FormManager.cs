using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI.FormManagement
{
	/// <summary>
	/// Smart way of system, manipulating windows and workspaces.
	/// Its main purpose - single instantiation of window or workspace of defined type.
	/// </summary>
	public class FormManager
	{
        private Dictionary<string, Form> cache = new Dictionary<string, Form>();
		/// <summary>
		/// Instantiate window if it is not instantiated, or activate it
		/// </summary>
		/// <typeparam name="T">Form type</typeparam>
		/// <param name="create">Lazy creation delegate</param>
		/// <param name="onCreate">Some code that must be executing right after form creation</param>
		public T CreateOrActivateForm<T>(string key, Func<T> create, Action<T> onCreate) where T : Form
		{
			Form form;
            // The key combines the form type's full name with the caller's key, so different form
            // types may share a key and one type may have several instances under distinct keys.
            string fullkey = typeof(T).FullName + key;
			if (!cache.TryGetValue(fullkey, out form))
			{
				form = create();
				onCreate((T)form);
				// Removing the entry on close lets the next call create a fresh form instead of
				// activating a disposed one.
				form.FormClosed += (sender, args) => cache.Remove(fullkey);
                cache[fullkey] = form;
			}
			else
			{
				form.Activate();
			}
			return (T)form;
		}

        /// <summary>
        /// Active Form of the FormManager
        /// </summary>
        public Form ActiveForm { get; set; }
	}
}
