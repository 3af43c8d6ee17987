// The host: it stands where the engine's player would, registering the scenes, loading the
// first, running frames and reading typed commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const float Step = 1f / 30;

    /// <summary>Usage: [SCENE] [name=value ...], the pairs setting GM's fields in Download.</summary>
    public static void Main(string[] args)
    {
        useServer(Environment.GetEnvironmentVariable("WORDGAME_SERVER"));
        Scenes.register(args.Skip(1).ToArray());
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Loading");
        Host.frame(Step);
        string line;
        while ((line = Console.ReadLine()) != null && run(line))
        {
        }
    }

    /// <summary>Points the game's requests at the server at that address, such as http://127.0.0.1:5080/.</summary>
    public static void useServer(string address)
    {
        if (string.IsNullOrEmpty(address))
            return;
        MyCons.GetWords = address + "api/get/words";
        MyCons.GetImageWords = address + "api/get/image_words";
    }

    /// <summary>One command; false on quit. Each command but wait is followed by one frame.</summary>
    public static bool run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return true;
        switch (w[0])
        {
            case "wait":
                for (float t = 0; t < float.Parse(w[1], CultureInfo.InvariantCulture); t += Step)
                    Host.frame(Step);
                return true;
            case "call":
                call(find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                break;
            case "drag":
                drag(w[1], w[2]);
                break;
            case "show":
                foreach (GameObject o in Host.objects.Where(o => o.transform.parent == null))
                    show(o.transform, 0);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: wait SECONDS | call OBJECT METHOD [ARG] | drag TILE SLOT | show | quit");
                break;
        }
        Host.frame(Step);
        return true;
    }

    static GameObject find(string name)
    {
        GameObject o = Host.objects.FirstOrDefault(x => x.activeInHierarchy && x.name == name);
        if (!o)
            Console.WriteLine("no active object " + name);
        return o;
    }

    /// <summary>A button's click: a public method of a component on the object.</summary>
    static void call(GameObject o, string method, string arg)
    {
        if (!o)
            return;
        int count = arg == null ? 0 : 1;
        foreach (MonoBehaviour c in o.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m != null)
            {
                object[] args = count == 0 ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                try
                {
                    m.Invoke(c, args);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                }
                return;
            }
        }
        Console.WriteLine("no method " + method + " on " + o.name);
    }

    /// <summary>Begins a drag on the tile (one in the tray first), drops it on the slot, ends the drag.</summary>
    static void drag(string tileName, string slotName)
    {
        GameObject tile = Host.objects.Where(x => x.activeInHierarchy && x.name == tileName && x.GetComponent<DragHandeler>())
            .OrderBy(x => (bool)x.transform.parent.GetComponent<Slot>()).FirstOrDefault();
        GameObject slot = find(slotName);
        if (!tile || !slot)
        {
            Console.WriteLine("no tile " + tileName + " or slot " + slotName);
            return;
        }
        PointerEventData e = new PointerEventData { position = slot.transform.position };
        ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(tile, e, (h, d) => h.OnBeginDrag(e));
        ExecuteEvents.ExecuteHierarchy<IDragHandler>(tile, e, (h, d) => h.OnDrag(e));
        ExecuteEvents.ExecuteHierarchy<IDropHandler>(slot, e, (h, d) => h.OnDrop(e));
        ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(tile, e, (h, d) => h.OnEndDrag(e));
        Console.WriteLine(tile.transform.parent == slot.transform ? tileName + " is in " + slotName : tileName + " went back");
    }

    /// <summary>An active object and its children, with its text, tween and animator.</summary>
    static void show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
            return;
        string line = new string(' ', 2 * depth) + t.gameObject.name;
        Text text = t.GetComponent<Text>();
        EasyTween tween = t.GetComponent<EasyTween>();
        Animator animator = t.GetComponent<Animator>();
        if (text)
            line += " \"" + text.text + "\"";
        if (tween)
            line += tween.IsObjectOpened() ? " [tween opened]" : " [tween closed]";
        if (animator)
            line += animator.enabled ? " [animator enabled]" : " [animator disabled]";
        Console.WriteLine(line);
        foreach (Transform child in t)
            show(child, depth + 1);
    }
}
