/*
 * Saves objects of type T as serialized models of struct M in obscured prefs, under keys built
 * from this GameObject's name. Saved objects are numbered from 1, with one counter per saver. Save
 * writes the object's name and model, and bumps the counter when the id is above it. LoadFromSave
 * walks ids 1 to the counter. For each id it deserializes the model, has the subclass create an
 * object from the prefab whose name matches, and copies the model into it. Subclasses override
 * CreateObject, SetObject and SetModel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Tan.Persistence
{
    /// <summary>
    /// 이 클래스를 상속받은 클래스에 LoadNSaver 컴포넌트를 갖고 있는 게임오브젝트에 추가시켜주면 됩니다.
    /// </summary>
    public class LoadNSaver<T, M> : MonoBehaviour where T : Object, IPersistenceIdentifiable where M : struct, IPersistenceIdentifiable
    {
        /// <summary>
        /// Each entry's key is filled from its prefab's name in Awake; PrefabOf matches saved
        /// object names against these keys.
        /// </summary>
        [SerializeField] NamePrefabMap[] map;
        public bool loadOnStart;

        /// <summary>
        /// Key layout, for a GameObject named Spawner and id 3: "saveNumberOfSpawner",
        /// "nameIdOfSpawner3", "dataOfSpawner3".
        /// </summary>
        private string prefKeySaveNumberOf = "saveNumberOf";
        private string prefixNameId = "nameIdOf";
        private string prefixData = "dataOf";

        protected virtual void Awake()
        {
            InitMap();
            SetPrefix();
            // InitKey must follow SetPrefix; otherwise the counter would be seeded under the bare
            // key.
            InitKey();
        }

        private void InitMap()
        {
            for (int i = 0; i < map.Length; i++)
            {
                map[i].Initialize();
            }
        }

        protected virtual void Start()
        {
            if (loadOnStart)
            {
                LoadFromSave();
            }
        }

        private void SetPrefix()
        {
            // Keys depend on the GameObject name, so two savers with the same name read and write
            // the same entries.
            prefKeySaveNumberOf += name;
            prefixNameId += name;
            prefixData += name;
        }

        private void InitKey()
        {
            if (!ObscuredPrefs.HasKey(prefKeySaveNumberOf))
            {
                ObscuredPrefs.SetInt(prefKeySaveNumberOf, 0);
            }
        }

        public void LoadFromSave()
        {
            int numberOfSave = GetNumberOfSave();
            // Ids run from 1 to the counter inclusive; a counter of 3 loads ids 1, 2 and 3.
            for (int i = 1; i <= numberOfSave; i++)
            {
                // A missing name key yields string.Empty, and PrefabOf returns null when no map
                // entry's name matches.
                Load(prefixData + i, NameIdOf(prefixNameId + i));
            }
        }

        /// <summary>
        /// 저장된 세이브 갯수
        /// </summary>
        protected int GetNumberOfSave()
        {
            return ObscuredPrefs.GetInt(prefKeySaveNumberOf, 0);
        }

        private string NameIdOf(string key)
        {
            return ObscuredPrefs.GetString(key, string.Empty);
        }

        private T Load(string dataId, string nameId)
        {
            // The model is deserialized before the object is created, so SetObject receives the
            // stored values.
            M saveData = Util.Util.DeserializeStringSerializedToObj<M>(ObscuredPrefs.GetString(dataId));
            T loadObj = CreateObject(PrefabOf(nameId));
            SetObject(loadObj, saveData);
            return loadObj;
        }

        private GameObject PrefabOf(string nameId)
        {
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i].NameId.Equals(nameId))
                {
                    return map[i].prefab;
                }
            }
            return null;
        }

        /// <summary>
        /// The base returns null, and SetObject dereferences its argument, so loading only works
        /// with a subclass override that returns an object.
        /// </summary>
        protected virtual T CreateObject(GameObject prefab)
        {
            return null;
        }

        protected virtual void SetObject(T loadedObj, M model)
        {
            // Copying the stored id back makes later Save calls on this object hit the same keys.
            loadedObj.SetPersistenceId(model.GetPersistenceId());
        }

        public void Save(T obj)
        {
            int persistenceId = obj.GetPersistenceId();
            // New means the id is above the counter. With 3 saved, id 4 writes its name key and
            // raises the counter to 4, while id 2 only overwrites its data.
            if (IsNewSaved(persistenceId))
            {
                SaveNewId(obj);
                IncreaseNumOfSave();
            }
            // Data is rewritten on every save; the name key only when the id is new.
            SaveData(obj);
        }

        private bool IsNewSaved(int persistenceId)
        {
            if (GetNumberOfSave() < persistenceId)
            {
                return true;
            }
            return false;
        }

        private void SaveNewId(T obj)
        {
            ObscuredPrefs.SetString(prefixNameId + obj.GetPersistenceId(), obj.name);
        }

        private void SaveData(T obj)
        {
            // Starts from a default M; SetModel overrides fill any fields beyond the id.
            M model = new M();
            SetModel(ref model, obj);
            string serializedString = Util.Util.SerializeObjToString(model);
            ObscuredPrefs.SetString(prefixData + obj.GetPersistenceId(), serializedString);
        }


        private void IncreaseNumOfSave()
        {
            int saveNum = ObscuredPrefs.GetInt(prefKeySaveNumberOf, 0);
            ObscuredPrefs.SetInt(prefKeySaveNumberOf, ++saveNum);
        }

        protected virtual void SetModel(ref M saveModel, T obj)
        {
            saveModel.SetPersistenceId(obj.GetPersistenceId());
        }

        /// <summary>
        /// Two calls without a Save in between return the same id.
        /// </summary>
        public int GetNewPersistenceId()
        {
            return GetNumberOfSave() + 1;
        }
    }
}
