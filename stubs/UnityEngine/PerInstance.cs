// Stands in for nothing of the engine: a helper of the stand-ins that keeps runtime state (listeners, animator parameters) with one component.
namespace UnityEngine
{
    internal static class PerInstance
    {
        // Instantiate copies fields one by one; a value kept with its owner's id is made afresh for a copy instead of being shared.
        internal static T Get<T>(Object owner, ref int ownerId, ref T value) where T : class, new()
        {
            if (value == null || ownerId != owner.GetInstanceID()) { value = new T(); ownerId = owner.GetInstanceID(); }
            return value;
        }

        internal static void Set<T>(Object owner, ref int ownerId, ref T field, T value) { field = value; ownerId = owner.GetInstanceID(); }
    }
}
