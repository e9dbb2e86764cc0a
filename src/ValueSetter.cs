/*
 * Holds one serializable prioritized entry (priority, active flag, value) for a
 * PriorityValueProvider. Each setter stores the new field and then invalidates the attached
 * provider, if any, so the provider recomputes its result. Assigning Provider invalidates the new
 * provider at once.
 */
using System;
using UnityEngine;

[Serializable]
public class ValueSetter<T>
{
    /// <summary>
    /// Not serialized, so after deserialization it is null until Provider is assigned. Until then,
    /// setters only change the fields.
    /// </summary>
    PriorityValueProvider<T> provider;
    [SerializeField]
    int priority;
    [SerializeField]
    bool active;
    [SerializeField]
    T value;
    
    /// <summary>
    /// No provider is attached yet, so the fields are set directly without invalidating anything.
    /// </summary>
    public ValueSetter(int priority, bool active, T value)
    {
        this.priority = priority;
        this.active = active;
        this.value = value;
    }
    
    public PriorityValueProvider<T> Provider
    {
        set
        {
            // A provider must be given here, because Invalidate is called on it without a null
            // check.
            this.provider = value;
            this.provider.Invalidate();
        }
        get
        {
            return this.provider;
        }
    }
    
    public int Priority
    {
        get
        {
            return this.priority;
        }
        set
        {
            priority = value;
            if (this.provider != null)
            {
                provider.Invalidate();
            }
        }
    }
    
    public bool Active
    {
        get
        {
            return this.active;
        }
        set
        {
            this.active = value;
            if (this.provider != null)
            {
                provider.Invalidate();
            }
        }
    }
    
    public T Value
    {
        get
        {
            return this.value;
        }
        set
        {
            this.value = value;
            // Invalidation happens even when the new value equals the old one.
            if (this.provider != null)
            {
                provider.Invalidate();
            }
        }
    }
}
