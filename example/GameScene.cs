using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene the game's scripts expect, built as the engine would load it: the main camera object
/// with the game's components, a floor, three maps and the prefabs (kept out of the scene as
/// assets). Art and sound are blank placeholders named after their fields.
/// </summary>
public static class GameScene
{
    // Prefab numbers: 0 the player, 1 a plain spell, 2 blindness, 3 buff, 4 lightning, 5 curse.
    public static GameObject Build()
    {
        Host.Reset(1000, 600);
        new GameObject("Floor").AddComponent<Collider>();

        GameObject[] prefabs = new GameObject[6];
        prefabs[0] = new GameObject("Player");
        prefabs[0].AddComponent<TextMesh>();
        prefabs[0].AddComponent<Animation>();
        string[] spellNames = { null, "Spell", "Blindness", "Buff", "Lightning", "Course" };
        for (int i = 1; i < prefabs.Length; i++)
        {
            prefabs[i] = new GameObject(spellNames[i]);
            prefabs[i].AddComponent<SpellMove>().SpellSpeed = 5;
            prefabs[i].AddComponent<Tracking>();
        }
        prefabs[2].AddComponent<Blindness>();
        prefabs[3].AddComponent<Buff>();
        prefabs[4].AddComponent<Lightings>();
        prefabs[5].AddComponent<CoursePart>().part = 1;

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        MainClient client = camera.AddComponent<MainClient>();
        client.Audio = camera.AddComponent<AudioSource>();
        client.Speed = 5;
        client.LerpValueRot = 10;
        client.Map1 = Map("Map1");
        client.Map2 = Map("Map2");
        client.Map3 = Map("Map3");
        prefabs.CopyTo(client.ArryGameObj, 0);
        camera.AddComponent<MainMenu>();
        PlayerControll control = camera.AddComponent<PlayerControll>();
        control.enabled = false;
        control.startRot = 20;
        control.TempMask = 1 << 0;
        control.PlayerMask = 1 << 8;
        control.SpellMask = 1 << 8;
        camera.AddComponent<DressCollection>();
        camera.AddComponent<AllDictionarys>();
        camera.AddComponent<SpellBook>();

        foreach (Component c in prefabs.Append(camera).SelectMany(o => o.GetComponents<Component>()))
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(Texture2D))
                    f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
                if (f.FieldType == typeof(AudioClip))
                    f.SetValue(c, new AudioClip { name = f.Name });
            }

        foreach (GameObject prefab in prefabs)
            Host.KeepAsAsset(prefab);
        return camera;
    }

    static GameObject Map(string name)
    {
        GameObject map = new GameObject(name);
        map.SetActive(false);
        return map;
    }
}
