using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x
{
    /// <summary>
    /// Синхронизация данных между сущностным менеджером и файлами синхронизации.
    /// </summary>
    public sealed class DataExchangeJobExporter
    {
        #region Внутреннее состояние

        /// <summary>
        /// Менеджер хранилища данных синхронизации.
        /// </summary>
        private readonly CoreStorage.ISyncDataStore _syncDataStore;

        /// <summary>
        /// Менеджер соединений сущностных хранилищ данных.
        /// </summary>
        private readonly CoreStorage.IBrainDataConnectionManager _connectionManager;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса.
        /// </summary>
        /// <param name="syncDataStore">Менеджер хранилища данных синхронизации.</param>
        /// <param name="connectionManager">Менеджер соединений сущностных хранилищ данных.</param>
        public DataExchangeJobExporter(
            CoreStorage.ISyncDataStore syncDataStore, 
            CoreStorage.IBrainDataConnectionManager connectionManager)
        {
            _syncDataStore = syncDataStore;
            _connectionManager = connectionManager;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Обновить файлы сущностей при помощи сущностного менеджера.
        /// </summary>
        /// <param name="job">Задание для обмена данными.</param>
        /// <param name="updateSyncTime">Требуется ли обновить время синхронизации для сущностей.</param>
        /// <param name="onlyNew">Синхронизировать только новые сущности.</param>
        public void Export(IDataExchangeJob job, bool updateSyncTime, bool onlyNew)
        {
            // This call runs before any record kind is written and takes the job id, both folder
            // kinds and the file-name value.
            _syncDataStore._x__x__xxx_x_xx_x_x__xx_(job.__xxxxx_xxxx__xx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.________x_____x___x__xx_, __xxxx_x______xx_xx____x._xx__x_x___x___xx_xxxxx);

            //  Запись
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._xxxx_x_xx___xxxxx_xxx>(job, __xxxx_x______xx_xx____x._x__xx______xxx_x_x_xxxx, updateSyncTime, onlyNew);
            // Each kind is written to its own file in this fixed order. An exception from one kind
            // stops the later kinds and skips the closing call.
            Export<_xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_>(job, __xxxx_x______xx_xx____x.____x__x_x___xx_x__x__, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(job, __xxxx_x______xx_xx____x.__x_____x_xxx__x_x_xxx, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(job, __xxxx_x______xx_xx____x.__xx____xxxx_xx__xx_x___, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._x__xxx____xx________xx_>(job, __xxxx_x______xx_xx____x._x_xxxx_x__xxx__xx___x_, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x>(job, __xxxx_x______xx_xx____x.___x__xxx__xx_xx_x__x_x, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_.___x_____x__x___x_xx_x>(job, __xxxx_x______xx_xx____x.__x_x_xxxx_xxx__xxx__xxx, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._xxx______xxx_x__x__x__>(job, __xxxx_x______xx_xx____x.____x_x_xx_x_xx_xx_x_xxx, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>(job, __xxxx_x______xx_xx____x.____xx__x__x__x__x_xxx_, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_.__x_____xx_xx_x__x_x_xx_>(job, __xxxx_x______xx_xx____x._x__x_xx___x_xxx__xx___, updateSyncTime, onlyNew);
            Export<_xxx_x_x_xxx_xxxxxxxx_x_.__x_x_xxx_x__xxxxx_xx_xx>(job, __xxxx_x______xx_xx____x._x_xx___x__xx__x____x_x, updateSyncTime, onlyNew);
            
            // This is reached only when all kinds were exported without an exception.
            _syncDataStore._x_x_________xx__xx__x__(job.__xxxxx_xxxx__xx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.________x_____x___x__xx_);
        }

        /// <summary>
        /// Экспортировать данные в файл.
        /// </summary>
        /// <param name="job">Задание для обмена данными.</param>
        /// <param name="fileName">Файл для записи.</param>
        /// <param name="updateSyncTime">Требуется ли обновить время синхронизации для сущностей.</param>
        /// <param name="onlyNew">Синхронизировать только новые сущности.</param>
        private void Export<T>(
            IDataExchangeJob job, 
            string fileName, 
            bool updateSyncTime, 
            bool onlyNew)
            where T : _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx, new()
        {
            // GetEntitiesData is an iterator, so its reads and the connection lookup run only
            // while the serializer enumerates it. The writer must stay open until that enumeration
            // ends.
            using (var writer = _syncDataStore.___xxx_x__xxx_x_x_____(job.__xxxxx_xxxx__xx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____.________x_____x___x__xx_, fileName))
            {
                //  Сохранить данные
                ____xxx____xx__xx___x_x.___xxx_x___x____x___xx_x(
                    //  Выбрать сущности
                    GetEntitiesData<T>(job, fileName, updateSyncTime, onlyNew), 
                    //  Файл для записи
                    writer);
            }
        }

        /// <summary>
        /// Получить данные сущностей для записи в файл.
        /// </summary>
        private IEnumerable<___x_x_x___xx_xx__x__x_<T>> GetEntitiesData<T>(
            IDataExchangeJob job, 
            string fileName, 
            bool selectDeleted, 
            bool setSyncPoint) 
            where T : _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx, new()
        {
            //  Выбрать удаленные сущности при обновлении
            List<Guid> deletedIds;
            // This flag is the caller's updateSyncTime value, passed in by position. When it is
            // false no lookup is made, deletedIds stays empty, and every record is marked new.
            if (selectDeleted)
            {
                //  Получить удаленные сущности из потока
                using (StreamReader reader = _syncDataStore._x__x__xxxxx_x_x_x_x__xx(job.__xxxxx_xxxx__xx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___, fileName))
                {
                    //  Получить идентификаторы сущностей
                    var entityIds = new HashSet<Guid>(____xxx____xx__xx___x_x._x_x_x__x_xxxxxxxxxxx<T>(reader).Select(entity => entity.Id));
                    
                    //  Проверить идентификаторы удаленных сущностей
                    using var connection = _connectionManager._xxx_x___x_xxxxxxx_____(job._____xx__x__x_x___xx_x__);
                    // The set removes duplicate ids before they are sent to the connection. With
                    // an empty file the set is empty. Only ids returned here are marked as not
                    // new.
                    deletedIds = connection.__xx_x_x____x__x_x_x__xx<T>(entityIds);
                }
            }
            else
            {
                //  Нет удаленных сущностей
                deletedIds = new List<Guid>();
            }
            
            // The same file is opened a second time because the first reader was used up
            // collecting ids. This stream stays open until enumeration finishes or the consumer
            // disposes the iterator.
            using var stream = _syncDataStore._x__x__xxxxx_x_x_x_x__xx(job.__xxxxx_xxxx__xx_xxx_xx, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_x_x_xxx_xxxx____._xxx___xx___xxx__x_x___, fileName);
            // Records come back in file order, one at a time. An empty file yields nothing and the
            // output file gets no records.
            foreach (var entity in ReadEntities<T>(stream))
            {
                //  Установить дату синхронизации и транзакцию получения
                if (setSyncPoint)
                {
                    // This flag is the caller's onlyNew value, passed in by position. Every record
                    // from this job gets the same sync point and the job's id.
                    entity.SyncUpdateDateTime = job.__x_x__x___x_x_xx__xx_.NewSyncPointDateTime;
                    entity.SyncReceivedId = job.__xxxxx_xxxx__xx_xxx_xx;
                }

                //  Установить новый признак и сущность
                var entityData = new ___x_x_x___xx_xx__x__x_<T>
                {
                    //  Признак новой сущности
                    IsNew = !deletedIds.Contains(entity.Id),
                    //  Сущность
                    Entity = entity,
                };

                //  Выдать данные сущности
                yield return entityData;
            }
        }

        /// <summary>
        /// Прочитать сущности из потока.
        /// </summary>
        private IEnumerable<T> ReadEntities<T>(StreamReader reader) 
            where T : _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx, new()
        {
            //  Прочитать сущности
            foreach (var entity in ____xxx____xx__xx___x_x._x_x_x__x_xxxxxxxxxxx<T>(reader))
            {
                // Records are passed through lazily, so a read error appears in the middle of
                // writing rather than before it starts.
                yield return entity;
            }
        }
        #endregion
    }
}
