using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	/// <summary>
	/// Описывает изменение объекта
	/// </summary>
	public struct ChangeInfo
	{
		/// <summary>
		/// Пустое описание изменения.
		/// </summary>
		public static readonly ChangeInfo Empty = new ChangeInfo();

        /// <summary>
        /// Property changes require a non-empty name and record both the new and the old value.
        /// </summary>
        public ChangeInfo(string propertyName, object value, object oldValue)
        {
    		Preconditions.NotEmpty(propertyName, "propertyName");
	    	Kind = ChangeKind.PropertyChanged;
		    PropertyName = propertyName;
    		ValueOrItem = value;
	    	OldValue = oldValue;
        }

        public ChangeInfo(object item, ChangeKind kind)
        {
    		// This constructor is only for item-level kinds. Undefined is reserved for Empty, and
    		// PropertyChanged needs a name, so both are rejected.
    		Preconditions.Ensure(kind != ChangeKind.Undefined && kind != ChangeKind.PropertyChanged,
    			"kind != ChangeKind.Undefined && kind != ChangeKind.PropertyChanged");
	    	Kind = kind;
		    ValueOrItem = item;
    		OldValue = null;
	    	PropertyName = null; 
        }

        /// <summary>
        /// Вид операции.
        /// </summary>
		public ChangeKind Kind;
        /// <summary>
        /// Наименование измененного свойства.
        /// </summary>
		public string PropertyName;
        /// <summary>
        /// Устанавливает новое значение свойства либо элемент списка.
        /// </summary>
		public object ValueOrItem;
        /// <summary>
        /// Возвращает старое значение свойства.
        /// </summary>
		public object OldValue;

		/// <summary>
		/// Проверяет было ли определенно данное описание.
		/// </summary>
		public bool Defined
		{
			get
			{
				// Empty and default(ChangeInfo) have Kind at its zero value. This relies on
				// Undefined being that zero value, so Defined is false for them.
				return Kind!=ChangeKind.Undefined;
			}
		}
	}
}
