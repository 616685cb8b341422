// Stand-ins for Unity's UI, EventSystems and SceneManagement modules (part of the engine, which
// can't be had here): only the members that src/ calls.
using System;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount;
    }

    public class Text : MonoBehaviour
    {
        string value = "";
        Action onDirtyVertices;

        // A changed text marks the vertices dirty, which runs the registered callbacks.
        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                this.value = value;
                onDirtyVertices?.Invoke();
            }
        }

        public void RegisterDirtyVerticesCallback(Action action) => onDirtyVertices += action;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // Scenes are not written here, so loading one brings no content: it only raises sceneLoaded.
        public static void LoadScene(string sceneName) => sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
    }
}
