/*
 * Names the Resources paths of shared assets. Each property calls Resources.Load on every access,
 * so nothing is cached here and a missing asset yields null.
 */
using RayTrace.GUI;
using UnityEngine;

public static class ResourceManager
{
    public static StaticLevelData StaticLevelData => Resources.Load<StaticLevelData>("StaticLevelData");
    public static Toolbox Toolbox => Resources.Load<Toolbox>("Toolbox");
    public static RayRecipes RayRecipes => Resources.Load<RayRecipes>("RayRecipes");

    public static class UI
    {
        public static QuitWindow QuitWindow => Resources.Load<QuitWindow>("UI/QuitWindow");
        public static DraggingView DragView => Resources.Load<DraggingView>("UI/DragView");
        public static GameObject UiMirror => Resources.Load<GameObject>("UI/UiMirror");
        public static LevelSlotView LevelSlot => Resources.Load<LevelSlotView>("UI/LevelSlot");
    }

    public static class Objects
    {
        public static RayDestroyFx LaserDestroy => Resources.Load<RayDestroyFx>("Objects/LaserDestroy");
        /// <summary>
        /// A prefab component that is instantiated as a child, as Level.PlaceMirror does.
        /// </summary>
        public static Effector Effector => Resources.Load<Effector>("Objects/Effector");
    }
}
