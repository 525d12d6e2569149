// Host-facing API of the engine stand-in (not part of Unity): the start and the tests build a
// scene, keep prefabs out of it as assets, run frames with their input, and read what the last
// frame showed. The lifecycle follows Unity's documentation: a scene built before the first frame
// wakes at the first frame (every Awake, then OnEnable for enabled behaviours); later, AddComponent
// and Instantiate wake the new behaviours at once. Start runs before a behaviour's first Update;
// each frame runs Update, then OnGUI, for enabled behaviours on active objects; Destroy takes
// effect at the end of the frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static bool running;

        public static IReadOnlyList<GuiCall> LastGui { get; private set; } = new List<GuiCall>();

        public static IEnumerable<GameObject> ActiveObjects => scene.Where(o => o.activeSelf && !o.destroyed).ToList();

        // Unloads the scene and drops every network link, so that a new scene can be built.
        public static void Reset(int screenWidth, int screenHeight)
        {
            scene.Clear();
            running = false;
            NetworkClient.CloseAll();
            Screen.width = screenWidth;
            Screen.height = screenHeight;
            GUI.focused = null;
            LastGui = new List<GuiCall>();
        }

        // Takes an object out of the scene as an asset (a prefab): no lifecycle, no raycast, not listed.
        public static void KeepAsAsset(GameObject obj) => scene.Remove(obj);

        // Runs one frame. click: a left click released at this point in GUI pixels (from the top-left).
        public static void Frame(float deltaTime, Vector2? click = null, string typed = null)
        {
            Time.deltaTime = deltaTime;
            Input.leftUp = click.HasValue;
            if (click.HasValue)
                Input.mousePosition = new Vector3(click.Value.x, Screen.height - click.Value.y, 0);
            GUI.click = click;
            GUI.typed = typed;

            if (!running)
            {
                running = true;
                List<Behaviour> all = Behaviours(false);
                all.ForEach(b => { b.awake = true; b.Call("Awake"); });
                all.Where(b => b.enabled).ToList().ForEach(b => b.Call("OnEnable"));
            }

            NetworkClient.DeliverAll();

            foreach (Behaviour b in Behaviours(true).Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (Behaviour b in Behaviours(true))
                if (b.enabled) b.Call("Update");

            GUI.calls = new List<GuiCall>();
            foreach (Behaviour b in Behaviours(true))
                if (b.enabled) b.Call("OnGUI");
            LastGui = GUI.calls;

            scene.RemoveAll(o => o.destroyed);
        }

        internal static void Add(GameObject obj) => scene.Add(obj);

        internal static void WakeIfRunning(IEnumerable<Component> components)
        {
            if (!running)
                return;
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
            {
                b.awake = true;
                b.Call("Awake");
                if (b.enabled)
                    b.Call("OnEnable");
            }
        }

        static List<Behaviour> Behaviours(bool enabledOnActive) =>
            (enabledOnActive ? ActiveObjects : scene.ToList()).SelectMany(o => o.components.OfType<Behaviour>())
                .Where(b => !enabledOnActive || b.enabled).ToList();
    }
}
