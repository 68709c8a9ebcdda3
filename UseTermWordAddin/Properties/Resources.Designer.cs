namespace UseTermWordAddin.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UseTermWordAddin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создать подтермин.
        /// </summary>
        internal static string CreateSubTerm {
            get {
                return ResourceManager.GetString("CreateSubTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создать термин.
        /// </summary>
        internal static string CreateTerm {
            get {
                return ResourceManager.GetString("CreateTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Текущий документ.
        /// </summary>
        internal static string CurrentDocument {
            get {
                return ResourceManager.GetString("CurrentDocument", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить терминированные фразы.
        /// </summary>
        internal static string DeleteTerms {
            get {
                return ResourceManager.GetString("DeleteTerms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Ошибка.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Документ, с которым Вы работаете, должен быть уже сохранен на диске.
        ///.
        /// </summary>
        internal static string Error_MustSaveDocForSelectingTerm {
            get {
                return ResourceManager.GetString("Error_MustSaveDocForSelectingTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Связи.
        /// </summary>
        internal static string Links {
            get {
                return ResourceManager.GetString("Links", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Новые термины.
        /// </summary>
        internal static string NewTerms {
            get {
                return ResourceManager.GetString("NewTerms", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Следующий.
        /// </summary>
        internal static string NextTerm {
            get {
                return ResourceManager.GetString("NextTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Открытые документы.
        /// </summary>
        internal static string OpenDocuments {
            get {
                return ResourceManager.GetString("OpenDocuments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Предыдущий.
        /// </summary>
        internal static string PrevTerm {
            get {
                return ResourceManager.GetString("PrevTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновление термина из файла.
        /// </summary>
        internal static string ResyncTermDescr {
            get {
                return ResourceManager.GetString("ResyncTermDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выбрать термин для фразы.
        /// </summary>
        internal static string SelectTerm {
            get {
                return ResourceManager.GetString("SelectTerm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Терминология.
        /// </summary>
        internal static string Terminology {
            get {
                return ResourceManager.GetString("Terminology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Управление терминами.
        /// </summary>
        internal static string TermsManagement {
            get {
                return ResourceManager.GetString("TermsManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создадим подтермин?.
        /// </summary>
        internal static string UI_CreateSubTerm_tip {
            get {
                return ResourceManager.GetString("UI_CreateSubTerm_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Создадим новый термин?.
        /// </summary>
        internal static string UI_CreateTerm_tip {
            get {
                return ResourceManager.GetString("UI_CreateTerm_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Удалить термины?.
        /// </summary>
        internal static string UI_DeleteTerms_tip {
            get {
                return ResourceManager.GetString("UI_DeleteTerms_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Перейти к следующей фразе?.
        /// </summary>
        internal static string UI_NextTerm_tip {
            get {
                return ResourceManager.GetString("UI_NextTerm_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Перейти к предыдущей фразе?.
        /// </summary>
        internal static string UI_PrevTerm_tip {
            get {
                return ResourceManager.GetString("UI_PrevTerm_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Обновить термин из файла?.
        /// </summary>
        internal static string UI_ResyncTermDescr_tip {
            get {
                return ResourceManager.GetString("UI_ResyncTermDescr_tip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Выберите термин для установки в предыдущую/текущую фразу?.
        /// </summary>
        internal static string UI_SelectTerm_tip {
            get {
                return ResourceManager.GetString("UI_SelectTerm_tip", resourceCulture);
            }
        }
    }
}
