using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// Коллайдер, который действует в зависимости от того, есть ли факт с системе.
/// Можно сделать двух типов - закрытый когда есть факт или открытый когда есть факт
public class ConditionalCollider : MonoBehaviour {
    /// <summary>
    /// Everything happens in Update, with no physics callback, so the fact is checked every frame.
    /// </summary>
    public Fact fact;
    public Type type;
    bool closed = false;

    List<Collider2D> colliders;

    public enum Type {
        CloseWhenFactOn,
        OpenWhenFactOn,
    }

    void Start() {
        this.colliders = GetComponents<Collider2D>().ToList();
        // closed starts false, so the viking passes through at first. The first Update closes it
        // if the fact already calls for that.
        Switch(closed);
    }

    bool MustBeClosed() {
        // CloseWhenFactOn is closed while the fact is present. OpenWhenFactOn is closed while the
        // fact is absent.
        return (LevelManager.ContainsFact(fact) == (type == Type.CloseWhenFactOn));
    }

    /// <summary>
    /// True makes every viking collider hit every collider on this object. False makes each pair
    /// ignore each other.
    /// </summary>
    void Switch(bool on) {
        SceneManager.viking.GetComponents<Collider2D>().ToList().ForEach(c => {
            colliders.ForEach(c2 => {
                Physics2D.IgnoreCollision(c, c2, !on);
            });
        });
    }


    void Update() {
        if (closed != MustBeClosed())
        {
            closed = MustBeClosed();
            Switch(closed);
        }
    }
}
