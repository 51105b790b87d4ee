using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Package.CustomLibrary
{
    /// <summary>
    /// General helpers: strings, delayed calls, scene loads, enums, clones and the save files.
    /// </summary>
    public static class UtilitiesGen
    {
        /// <summary>
        /// Joins the values, each written as invariant text (an enum by its member's name).
        /// </summary>
        public static string BuildString(params IConvertible[] _values)
        {
            StringBuilder builder = new StringBuilder();
            foreach (IConvertible value in _values)
                builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            return builder.ToString();
        }

        /// <summary>
        /// Calls the method after the delay, in seconds.
        /// </summary>
        public static Coroutine CallMethod(float _delay, Action _method) => LibraryRunner.Run(CallMethodCO(_delay, _method));

        static IEnumerator CallMethodCO(float _delay, Action _method)
        {
            yield return new WaitForSeconds(_delay);
            _method();
        }

        /// <summary>
        /// Makes the button not interactable, calls _onWaitStart, waits the delay, calls _onLoad and loads the
        /// scene by the enum member's name.
        /// </summary>
        public static Coroutine LoadScene(SceneName _scene, float _delay = 0, Button btn = null, LoadSceneMode _mode = LoadSceneMode.Single, Action _onWaitStart = null, Action _onLoad = null) =>
            LibraryRunner.Run(LoadSceneCO(_scene, _delay, btn, _mode, _onWaitStart, _onLoad));

        static IEnumerator LoadSceneCO(SceneName _scene, float _delay, Button _btn, LoadSceneMode _mode, Action _onWaitStart, Action _onLoad)
        {
            if (_btn != null)
                _btn.interactable = false;
            _onWaitStart?.Invoke();
            yield return new WaitForSeconds(_delay);
            _onLoad?.Invoke();
            SceneManager.LoadScene(_scene.ToString(), _mode);
        }

        /// <summary>
        /// Waits until every given coroutine has ended; null entries are skipped.
        /// </summary>
        public static Coroutine WaitAllCoroutines(params Coroutine[] _coroutines) => LibraryRunner.Run(WaitAllCoroutinesCO(_coroutines));

        static IEnumerator WaitAllCoroutinesCO(Coroutine[] _coroutines)
        {
            foreach (Coroutine coroutine in _coroutines)
                if (coroutine != null)
                    yield return coroutine;
        }

        /// <summary>
        /// The member of T with the same name as the given value.
        /// </summary>
        public static T EnumConverter<T>(Enum _value) where T : struct, Enum => Enum.Parse<T>(_value.ToString());

        public static T[] GetEnumValues<T>() where T : struct, Enum => Enum.GetValues<T>();

        /// <summary>
        /// A copy with nothing shared, through serialization, so T must be serializable.
        /// </summary>
        public static T DeepClone<T>(this T _object)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, _object);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        static string SavePath(FileName _fileName) => Path.Combine(Application.persistentDataPath, _fileName + ".dat");

        /// <summary>
        /// Writes the data to its file under Application.persistentDataPath; only SaveType.Binary is supported.
        /// </summary>
        public static void WritingToFile(FileName _fileName, object _data, SaveType _saveType)
        {
            if (_saveType != SaveType.Binary)
            {
                Debug.LogError($"Save type {_saveType} is not supported\n");
                return;
            }
            using (FileStream stream = File.Create(SavePath(_fileName)))
                new BinaryFormatter().Serialize(stream, _data);
        }

        /// <summary>
        /// Reads the data back from its file; a missing file reads as null.
        /// </summary>
        public static T ReadingByFile<T>(FileName _fileName, SaveType _saveType) where T : class
        {
            if (_saveType != SaveType.Binary)
            {
                Debug.LogError($"Save type {_saveType} is not supported\n");
                return null;
            }
            if (!File.Exists(SavePath(_fileName)))
                return null;
            using (FileStream stream = File.OpenRead(SavePath(_fileName)))
                return new BinaryFormatter().Deserialize(stream) as T;
        }
    }

    /// <summary>
    /// The one hidden object that runs the library's coroutines across scene loads.
    /// </summary>
    internal class LibraryRunner : MonoBehaviour
    {
        static LibraryRunner instance;

        static LibraryRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject runner = new GameObject(nameof(LibraryRunner));
                    DontDestroyOnLoad(runner);
                    instance = runner.AddComponent<LibraryRunner>();
                }
                return instance;
            }
        }

        public static Coroutine Run(IEnumerator _routine) => Instance.StartCoroutine(_routine);

        public static void Stop(Coroutine _coroutine) => Instance.StopCoroutine(_coroutine);
    }
}
