/*
 * Runs each console line through Scene.Do, prints every active dialog plus any preview it returns,
 * then names all active panels; a first argument replaces the service base URL.
 */
using System;
using System.Linq;
using Static;
using UnityEngine;

if (args.Length > 0)
{
    Static_ServiceVariable.ServiceBaseURL = args[0];
}
var scene = new Scene();
string line;
while ((line = Console.ReadLine()) != null)
{
    RoulettePreview preview = scene.Do(line);
    foreach (Component panel in scene.Dialogs.Append(preview).Where(p => p != null && p.gameObject.activeInHierarchy))
    {
        Scene.Print(panel);
    }
    Console.WriteLine("Shown: " + string.Join(", ", scene.Dialogs.Concat(scene.Previews.Values).Where(p => p.gameObject.activeInHierarchy).Select(p => p.gameObject.name)));
}
