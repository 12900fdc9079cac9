/*
 * Gives each derived type T one shared instance, created through its public parameterless
 * constructor when the static field initializes and reached through Instance, and supplies a
 * shared logger.
 */
using System.Reflection;
using log4net;

namespace Common_Journal.General
{
    public abstract class SingletonBase<T> where T : SingletonBase<T>, new()
    {
        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly T mInstance = new T();

        protected SingletonBase()
        {
        }

        public static T Instance
        {
            get { return mInstance; }
        }
    }
}
