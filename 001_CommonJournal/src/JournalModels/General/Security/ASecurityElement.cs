namespace Common_Journal.JournalModels.General.Security
{
    /// <summary>
    ///класс, который описывает именно СУЩНОСТЬ подписи - временную метку, сам код подписи, сертификат, по которому подпись проверяется и т.д.
    /// - абстрактный класс, который является базовым для всех существующих подписей в рамках проекта.
    /// Если в дальнейшем появятся новые подписи - нужно будет создавать новые классы, которые наследуют данный класс.
    /// Часть информации об ошибках подписи будет храниться в потомках класса.
    /// </summary>
    public abstract class ASecurityElement
    {
        /// <summary>
        /// тип подписи
        /// </summary>
        public SecurityType Type { get; set; }

        /// <summary>
        /// конструктор базового класса - потомки могут вызывать этот конструктор через base
        /// </summary>
        /// <param name="pType"></param>
        protected ASecurityElement(SecurityType pType)
        {
            // Each derived signature sets its type here through base. The setter stays public, so
            // the type can still be changed after construction.
            Type = pType;
        }
    }
}
