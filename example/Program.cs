// The host's part: builds the scene, runs the frames that show the main menu, then takes commands
// from standard input until it ends (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        // Runs frames for about a tenth of a second of game time before the first command is read.
        Wait(0.1f);

        string line;
        // ReadLine returns null at end of input, which ends the program; empty entries are
        // dropped, so runs of spaces act as one.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A failing command only prints its message and the loop goes on; reflected calls
                // wrap the thrown exception in TargetInvocationException, so the inner one's
                // message is shown.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static void Wait(float seconds)
    {
        // Adds up each frame's deltaTime; the 0.001 margin keeps float rounding from adding a
        // frame. At 0.02 per frame, Wait(0.1f) runs five frames.
        for (float t = 0f; t < seconds - 0.001f; t += Time.deltaTime) Engine.RunFrame();
    }

    static void Execute(string[] words)
    {
        if (words.Length == 0) return;
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            // Numbers parse with the invariant culture, so the decimal mark is a dot; show joins
            // its words back into one object name and defaults to the Canvas root.
            case "wait": Wait(float.Parse(args[0], CultureInfo.InvariantCulture)); return;
            case "tap": Engine.Tap(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture)); return;
            case "show": Show(Find(args.Length > 0 ? string.Join(" ", args) : "Canvas").transform, ""); return;
        }

        // Type[.field...].member: the longest leading part that names a type is the type.
        string[] path = words[0].Split('.');
        int n = path.Length - 1;
        Type type = null;
        while (n > 0 && (type = FindType(string.Join(".", path.Take(n)))) == null) n--;
        if (type == null) throw new Exception("unknown type in " + words[0]);
        // Component types act on their scene instance; any other type gets no target, so only its
        // static members work.
        object target = typeof(Component).IsAssignableFrom(type) ? Component(type) : null;
        for (; n < path.Length - 1; n++)
        {
            // Each middle segment is a field read from the current target, whose runtime type then
            // serves the next segment; a null value ends the command with an error.
            target = Member(type, path[n]).GetValue(target);
            type = target.GetType();
        }

        string name = path[n];
        // Each public method of that name is tried; the first whose argument count fits and whose
        // words all parse is called.
        foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == name))
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (args.Length > parameters.Length || args.Length < parameters.Count(p => !p.IsOptional)) continue;
            object[] values;
            try
            {
                // Each word is parsed alone; missing trailing parameters take their defaults. Only
                // a FormatException moves on to the next method.
                values = parameters.Select((p, i) => i < args.Length ? Parse(new[] { args[i] }, p.ParameterType) : p.DefaultValue).ToArray();
            }
            catch (FormatException)
            {
                continue;
            }
            object result = method.Invoke(method.IsStatic ? null : target, values);
            if (method.ReturnType != typeof(void)) Console.WriteLine(result);
            return;
        }

        // With no method matched the name must be a field: no words print it, a delegate value is
        // called, anything else is set.
        FieldInfo field = Member(type, name);
        if (args.Length == 0)
        {
            Console.WriteLine(field.GetValue(target));
        }
        else if (field.GetValue(target) is Delegate call)
        {
            ParameterInfo[] parameters = call.Method.GetParameters();
            call.DynamicInvoke(parameters.Select((p, i) => Parse(new[] { args[i] }, p.ParameterType)).ToArray());
        }
        else
        {
            // All words make one value, so a struct field takes several numbers, such as two for a
            // Vector2.
            field.SetValue(target, Parse(args, field.FieldType));
        }
    }

    static FieldInfo Member(Type type, string name) => Scene.Field(type, name) ?? throw new Exception("no member " + name + " on " + type.Name);

    /// <summary>
    /// A nested type matches with a dot in place of the plus; the first match wins.
    /// </summary>
    static Type FindType(string name) =>
        new[] { typeof(MainMenu).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.FullName.Replace('+', '.') == name || t.Name == name);

    // The scene's component of that type, the exact type first.
    static Component Component(Type type)
    {
        // Inactive objects count too; the exact type comes first so a base type does not pick a
        // subclass instance.
        Object[] found = Object.FindObjectsOfType(type, true);
        return (Component)(found.FirstOrDefault(o => o.GetType() == type) ?? found.FirstOrDefault() ?? throw new Exception("no " + type.Name + " in the scene"));
    }

    static GameObject Find(string name) =>
        (GameObject)Object.FindObjectsOfType(typeof(GameObject), true).FirstOrDefault(o => o.name == name) ?? throw new Exception("no object named " + name);

    // Numbers, bools, enum names and text; a struct from its numbers; an object by its name.
    static object Parse(string[] args, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, args[0]);
        if (typeof(GameObject) == type) return Find(args[0]);
        // A component is found by its object's name and is null when that object lacks one. Other
        // structs get a constructor of floats: "3 4" as a Vector2 gives (3, 4).
        if (typeof(Component).IsAssignableFrom(type)) return Find(args[0]).GetComponent(type);
        if (type.IsValueType && !type.IsPrimitive) return Activator.CreateInstance(type, args.Select(a => (object)float.Parse(a, CultureInfo.InvariantCulture)).ToArray());
        return Convert.ChangeType(string.Join(" ", args), type, CultureInfo.InvariantCulture);
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object is flagged and its children are skipped.
        if (!t.gameObject.activeSelf)
        {
            Console.WriteLine(indent + t.name + " (inactive)");
            return;
        }
        string line = indent + t.name;
        if (t.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (t.GetComponent<Image>() is Image image) line += " image " + (image.enabled ? "on" : "off") + " fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture);
        if (t.GetComponent<Button>() is Button button) line += button.interactable ? " button" : " button (off)";
        if (t.GetComponent<Slider>() is Slider slider) line += " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (t.GetComponent<Animator>() is Animator animator && animator.state != null) line += " anim " + animator.state;
        Console.WriteLine(line);
        // Each level of depth indents two more spaces.
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
