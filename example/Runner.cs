using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fennelia.AtmosphereNS;
using Fennelia.Cartography;
using SongsOfConquest.Client;
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Tools.Cartography;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Example
{
    /// <summary>
    /// Plays the engine's part for one scene: builds it, runs the game's installer, injects every
    /// component, activates the scene, runs frames and takes steps.
    /// </summary>
    public class Runner
    {
        /// <summary>
        /// The number of frames run after activation and after each step, unless a "frames" step
        /// sets another count for itself.
        /// </summary>
        public const int FramesPerStep = 10;

        public Runner(string scene)
        {
            // The host and Atmosphere are static, so they are cleared here; a second Runner in the
            // same process would otherwise start from the last scene's state.
            EngineHost.Reset();
            Atmosphere.time = Atmosphere.thunder = Atmosphere.wind = Atmosphere.rain = 0;
            Atmosphere.ambience = new Ambience();

            // The scene builder runs before the installer and may bind its own instances into the
            // container. It returns an action for after activation, or null.
            var afterActivation = Scenes.All[scene](Container);
            ClientInstaller.Install(Container);
            // Every component, inactive ones included, is injected before the scene is activated.
            // A component added after this loop is never injected by the Runner.
            foreach (var component in EngineHost.Roots.SelectMany(x => x.GetComponentsInChildren<MonoBehaviour>(true)))
            {
                Container.Inject(component);
            }

            EngineHost.ActivateScene();
            // This runs after activation, so it acts like a change made to a live scene.
            afterActivation?.Invoke();
            // The scene settles for a step's worth of frames before the first step runs.
            RunFrames(FramesPerStep);
        }

        public DiContainer Container { get; } = new DiContainer();

        public static void RunFrames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineHost.RunFrame();
            }
        }

        /// <summary>
        /// Takes one step as the README lists them, then runs the frames after it.
        /// </summary>
        public void Step(string step)
        {
            // "key:Space" gives kind "key" and argument "Space". The argument keeps everything
            // after the first colon, and with no colon it is empty.
            var kind = step.Split(':')[0];
            var argument = step.Contains(':') ? step.Substring(kind.Length + 1) : "";
            // "toggle:Upgraded=on" gives target "Upgraded" and on true. Anything that does not end
            // in "=on" counts as off, including a step with no '='.
            var target = argument.Split('=')[0];
            var on = argument.EndsWith("=on");
            var frames = FramesPerStep;
            // This starts true, so key and frames steps that parse are never reported as skipped.
            var done = true;
            EngineHost.Guard(() =>
            {
                switch (kind)
                {
                    // A key name that does not parse as a KeyCode falls to default and is reported
                    // as skipped.
                    case "key" when Enum.TryParse<KeyCode>(argument, out var key):
                        EngineHost.PressKey(key);
                        break;
                    case "click":
                        // Only click limits the search to active objects. The other steps also
                        // find inactive ones, so "enable" can reach an object that was switched
                        // off.
                        done = Act<Button>(Find(target, true), x => x.onClick.Invoke());
                        break;
                    case "pick":
                        // The argument must be "Name=index", because the part after '=' is parsed
                        // as an int.
                        done = Act<UITextMeshDropdown>(Find(target), x => x.DropdownValue = int.Parse(argument.Split('=')[1]));
                        break;
                    case "toggle":
                        done = Act<Toggle>(Find(target), x => x.isOn = on);
                        break;
                    case "setting":
                        // A debug switch is named by its property name, as in
                        // "setting:ShowCartographyAudioVisualizer=on". A name that is not a
                        // property is reported as skipped.
                        var debug = typeof(ClientDebugSettings).GetProperty(target);
                        done = debug != null;
                        debug?.SetValue(Container.Resolve<IClientSettings>().Debug, on);
                        break;
                    case "disable":
                    case "enable":
                        done = Act<Transform>(Find(target), x => x.gameObject.SetActive(kind == "enable"));
                        break;
                    // "frames:60" runs 60 frames after this step instead of 10. A count that does
                    // not parse falls to default.
                    case "frames" when int.TryParse(argument, out var count):
                        frames = count;
                        break;
                    default:
                        done = false;
                        break;
                }
            });

            if (!done)
            {
                Console.WriteLine($"step skipped, it names nothing in the scene: {step}");
            }

            // Frames run even after a skipped step, so the timing of later steps does not depend
            // on whether a step matched.
            RunFrames(frames);
        }

        private static bool Act<T>(GameObject gameObject, Action<T> action)
        {
            // A null object and an object without the component both return false and leave the
            // action unrun.
            var component = gameObject == null ? default(T) : gameObject.GetComponent<T>();
            if (component != null)
            {
                action(component);
            }

            return component != null;
        }

        /// <summary>
        /// The object of that name in the scene, active or not; "Parent/Child" narrows by the
        /// parent's name and "Name#2" takes the third match.
        /// </summary>
        public GameObject Find(string path, bool activeOnly = false)
        {
            // "Button#2" takes index 2, the third match in walk order. With no '#' the first match
            // is taken, and an index past the last match gives null.
            var index = path.Contains('#') ? int.Parse(path.Split('#')[1]) : 0;
            var names = path.Split('#')[0].Split('/');
            return All().Where(x => !activeOnly || x.activeInHierarchy).Where(x => Matches(x.transform, names, names.Length - 1)).ElementAtOrDefault(index);
        }

        /// <summary>
        /// The names are checked from the object upward, so "Filters/Slot Dropdown" matches a Slot
        /// Dropdown under Filters at any depth, not only at a root.
        /// </summary>
        private static bool Matches(Transform transform, string[] names, int last) =>
            last < 0 || transform != null && transform.name == names[last] && Matches(transform.parent, names, last - 1);

        /// <summary>
        /// Roots are walked in order and each tree depth first, inactive objects included. This
        /// order decides what "#n" picks.
        /// </summary>
        private static IEnumerable<GameObject> All() => EngineHost.Roots.SelectMany(x => x.GetComponentsInChildren<Transform>(true)).Select(x => x.gameObject);

        /// <summary>
        /// One line per object, indented by depth, and under it each component's state.
        /// </summary>
        public string Print()
        {
            var text = new StringBuilder($"atmosphere: time {Atmosphere.time}, wind {Atmosphere.wind}\n");
            foreach (var root in EngineHost.Roots)
            {
                Print(text, root.transform, 0);
            }

            return text.ToString();
        }

        private static void Print(StringBuilder text, Transform transform, int depth)
        {
            var indent = new string(' ', depth * 2);
            // activeSelf marks only the object that was switched off, not its children.
            text.Append($"{indent}{transform.name}{(transform.gameObject.activeSelf ? "" : " (inactive)")} {transform.localPosition}\n");
            // Skip(1) drops the Transform, which is always a GameObject's first component.
            foreach (var component in transform.gameObject.GetComponents<Component>().Skip(1))
            {
                text.Append($"{indent}  - {component.GetType().Name}{Describe(component)}\n");
            }

            foreach (Transform child in transform)
            {
                Print(text, child, depth + 1);
            }
        }

        private static string Describe(Component component)
        {
            switch (component)
            {
                case UITextMesh text:
                    return $" \"{text.Text}\"";
                case Image image:
                    return $" {image.sprite?.name ?? "no sprite"}, size {image.rectTransform.sizeDelta}, scale {image.transform.localScale}, pivot {image.rectTransform.pivot}";
                case RawImage image:
                    return $" {image.texture?.name ?? "no texture"}";
                case Toggle toggle:
                    return toggle.isOn ? " on" : " off";
                case UITextMeshDropdown dropdown:
                    return $" value {dropdown.DropdownValue}";
                case Renderer renderer:
                    return $" x {renderer.bounds.min.x} to {renderer.bounds.max.x}, texture {renderer.material?.mainTexture?.name ?? "none"}";
                case TeamColorController teamColor:
                    return $" colour {teamColor.Color}";
                case LevelController level:
                    return $" level {level.Level}";
                case Tools.Pathfinding.AbstractVisualPathfinderNode label:
                    return $" world {label.worldPosition}, anchored {((RectTransform)label.transform).anchoredPosition}";
                case EmissionController emission:
                    return $" intensity {emission.Intensity}";
                // Private fields are read by name, so renaming one breaks this line only at run
                // time.
                case CartographyDebugRenderer renderer when Kit.Get(renderer, "_manager") is CartographyManager manager:
                    var settings = ((CartographyManifest)Kit.Get(renderer, "_manifest")).Settings;
                    var (theme, type) = ((byte)Kit.Get(renderer, "_theme"), (byte)Kit.Get(renderer, "_type"));
                    // P0 prints a fraction as a whole percentage, so 0.25 prints as 25 percent.
                    return $" drew {manager.DrawnCells} cells, {manager.DrawnBrushes} tile brushes, theme {theme} type {type} in {manager.Statistics.GetTypePercent(theme, type):P0}; texture arrays of depth {settings.Terrain.TextureArray?.depth}, {settings.Water.TextureArray?.depth}, {settings.Roads.TextureArray?.depth}";
                case CartographyPropertyEffectCamera camera when Kit.Get(camera, "_effectCamera") is Fennelia.Cartography.Effects.ShaderPropertyEffectCamera effect:
                    return $" {effect.Data}";
                default:
                    return "";
            }
        }
    }
}
