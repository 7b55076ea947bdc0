using System;
using System.Collections.Generic;

namespace WelreLio.Core
{
    /// <summary>
    /// Клас - фабрика (реализует Singleton).
    /// </summary>
    public class ObjectFactory
    {
        private static ObjectFactory _instance;

        /// <summary>
        /// Доступ к единственному экземпляру фабрики
        /// </summary>
        public static ObjectFactory Instance
        {
            get
            {
                if (_instance == null) _instance = new ObjectFactory();
                return _instance;
            }
        }

        /// <summary>
        /// Запрещаем создание объектов вне метода Получения объекта.
        /// </summary>
        private ObjectFactory()
        {
        }

        /// <summary>
        /// Для каждого отдельного типа данных, храним список ссылок на них.
        /// </summary>
        private Dictionary<Type, List<WeakReference>> _references;

        public void ReleaseObject(object obj)
        {

        }

        public void RemoveType(Type type)
        {
        }
    }
}
