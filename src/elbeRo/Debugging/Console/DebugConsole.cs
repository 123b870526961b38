using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace elbeRo.Debugging.Console
{
    #region Class: DebugConsole

    /// <summary>
    /// In DEVELOPER_CONSOLE builds, draws one tab per console (every concrete
    /// <see cref="AbstractConsole"/> in the loaded assemblies) and the selected console below.
    /// </summary>
    public class DebugConsole : MonoBehaviour
    {
#if DEVELOPER_CONSOLE
        private AbstractConsole[] consoles;
        private string[] names;
        private int selected;

        private void Awake()
        {
            Assembly own = typeof(AbstractConsole).Assembly;
            consoles = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly == own || assembly.GetReferencedAssemblies().Any(name => name.FullName == own.FullName))
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => !type.IsAbstract && typeof(AbstractConsole).IsAssignableFrom(type))
                .Select(type => (AbstractConsole)Activator.CreateInstance(type))
                .ToArray();
            names = consoles.Select(console => console.Name).ToArray();
        }

        private void OnGUI()
        {
            if (consoles.Length == 0)
            {
                return;
            }

            selected = GUILayout.SelectionGrid(selected, names, names.Length);
            consoles[selected].OnGUI();
        }

        private void OnDestroy()
        {
            foreach (AbstractConsole console in consoles)
            {
                console.Dispose();
            }
        }
#endif
    }

    #endregion
}
