// Stand-in for the Unity engine's UI, navigation, event-system and scene modules (see
// UnityEngine.cs): only what the scripts use.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI {

    public class Image : Behaviour {
        float fill = 1f;
        public Sprite sprite;

        // Kept between 0 and 1.
        public float fillAmount {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Behaviour {
        public string text;
    }
}

namespace UnityEngine.AI {

    // Walks straight to its destination: there is no navigation mesh.
    public class NavMeshAgent : Behaviour {
        public Vector3 destination;
        public float stoppingDistance;
        public float speed = 3.5f;
        bool stopped;

        public float remainingDistance {
            get { return Vector3.Distance(transform.position, destination); }
        }

        public void Stop() {
            stopped = true;
        }

        public void Resume() {
            stopped = false;
        }

        void FixedUpdate() {
            if (!stopped) {
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem : Behaviour {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        public EventSystem() {
            current = this;
        }

        // There is no UI layout to hit, so nothing is found.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
        }
    }

    public class PointerEventData {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) {
        }
    }

    public struct RaycastResult {
    }
}

namespace UnityEngine.SceneManagement {

    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static string activeScene = "";

        public static Scene GetActiveScene() {
            return new Scene { name = activeScene };
        }

        // The scene is laid out by the host, so loading one only clears the current one.
        public static void LoadScene(string sceneName) {
            foreach (GameObject go in GameObject.all.ToList()) {
                Object.Destroy(go);
            }
            activeScene = sceneName;
        }
    }
}
