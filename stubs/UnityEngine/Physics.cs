// Stand-in for the Unity engine: rigidbodies under gravity, sphere and box colliders, trigger and collision contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Moves each live, non-kinematic rigidbody under gravity in one to ten sub-steps per frame,
    /// pushes overlapping sphere and box colliders apart, and sends OnTriggerEnter or
    /// OnCollisionEnter once when a contact starts. Unlike Unity, it sends no Stay or Exit messages
    /// and has no mass, friction or spin, as angularVelocity is never applied.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true, isKinematic;
        /// <summary>
        /// Does nothing, since no body here ever sleeps.
        /// </summary>
        public void WakeUp() { }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal bool Takes { get { return enabled && !IsDead && gameObject.IsLive && gameObject.activeInHierarchy; } }
        internal Vector3 WorldCenter(Vector3 center) { return transform.TransformPoint(center); }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal Vector3 HalfSize { get { Vector3 h = Vector3.Scale(size, transform.lossyScale) / 2f; return new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z)); } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        const float Skin = 0.05f;   // a pair counts as separated only beyond this gap, so a rolling ball stays in contact
        static readonly HashSet<(Collider, Collider)> sContacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { sContacts.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

        static List<Collider> Colliders()
        {
            var r = new List<Collider>();
            foreach (GameObject g in EngineHost.sObjects)
                foreach (Component c in g.mComponents) if (c is Collider && ((Collider)c).Takes) r.Add((Collider)c);
            return r;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var s = new GameObject("OverlapSphere");
            EngineHost.sObjects.Remove(s);
            var probe = new SphereCollider { radius = radius, mGameObject = s };
            s.transform.position = position;
            var r = new List<Collider>();
            foreach (Collider c in Colliders()) { Vector3 n; float d; if (Overlap(probe, c, 0f, out n, out d)) r.Add(c); }
            return r.ToArray();
        }

        // One frame: bodies move under gravity, then every moving body's colliders are tested against all others.
        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody>();
            foreach (GameObject g in EngineHost.sObjects.ToArray())
                if (g.IsLive && g.activeInHierarchy)
                    foreach (Component c in g.mComponents) if (c is Rigidbody) bodies.Add((Rigidbody)c);
            // Sub-steps keep a fast ball from passing through a thin collider between two frames.
            float fastest = 0f;
            foreach (Rigidbody b in bodies) if (!b.isKinematic) fastest = Math.Max(fastest, b.velocity.magnitude);
            int steps = Mathf.Clamp((int)Math.Ceiling(fastest * dt / 0.2f), 1, 10);
            for (int i = 0; i < steps; i++) SubStep(bodies, dt / steps);
        }

        static void SubStep(List<Rigidbody> bodies, float dt)
        {
            foreach (Rigidbody b in bodies)
                if (!b.isKinematic && !b.IsDead)
                {
                    if (b.useGravity) b.velocity += gravity * dt;
                    b.transform.position += b.velocity * dt;
                }
            List<Collider> all = Colliders();
            var seen = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in bodies)
                foreach (Collider a in all)
                {
                    if (a.attachedRigidbody != body) continue;
                    foreach (Collider b in all)
                    {
                        Rigidbody other = b.attachedRigidbody;
                        if (other == body || !a.Takes || !b.Takes || body.IsDead) continue;
                        var key = a.mId < b.mId ? (a, b) : (b, a);
                        if (!seen.Add(key)) continue;
                        bool trigger = a.isTrigger || b.isTrigger;
                        bool solid = !trigger && (!body.isKinematic || (other != null && !other.isKinematic));
                        Vector3 n; float depth;
                        bool known = sContacts.Contains(key);
                        if (!Overlap(a, b, known ? Skin : 0f, out n, out depth)) { sContacts.Remove(key); continue; }
                        if (!trigger && !solid) continue;
                        if (solid && depth > 0f)
                        {
                            Rigidbody mover = !body.isKinematic ? body : other;
                            Vector3 push = mover == body ? n : -n;
                            mover.transform.position += push * depth;
                            float vn = Vector3.Dot(mover.velocity, push);
                            // Removes 1.5 times the inward speed, so a body hitting at 4 leaves at
                            // 2. This is a fixed rebound, where Unity uses the colliders' physic
                            // materials.
                            if (vn < 0f) mover.velocity -= push * (1.5f * vn);
                        }
                        if (known) continue;
                        sContacts.Add(key);
                        if (trigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
                        else { Send(a, "OnCollisionEnter", new Collision { collider = b }); Send(b, "OnCollisionEnter", new Collision { collider = a }); }
                    }
                }
            sContacts.RemoveWhere(k => !k.Item1.Takes || !k.Item2.Takes);
        }

        // Contact messages go to the collider's object and its body's object, to disabled scripts too (as in Unity).
        static void Send(Collider to, string message, object arg)
        {
            if (!to.Takes) return;
            Rigidbody r = to.attachedRigidbody;
            SendTo(to.gameObject, message, arg);
            if (r != null && r.gameObject != to.gameObject) SendTo(r.gameObject, message, arg);
        }
        static void SendTo(GameObject go, string message, object arg)
        {
            foreach (Component c in go.mComponents.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).mAwoken && !c.IsDead && go.activeInHierarchy) ((MonoBehaviour)c).Send(message, arg);
        }

        // Overlap of a and b (within margin); n points from b towards a, depth is how far a must move along n to leave b.
        static bool Overlap(Collider a, Collider b, float margin, out Vector3 n, out float depth)
        {
            n = Vector3.up; depth = 0f;
            if (b is SphereCollider && a is BoxCollider) { bool r = Overlap(b, a, margin, out n, out depth); n = -n; return r; }
            if (a is SphereCollider)
            {
                var sa = (SphereCollider)a;
                Vector3 ca = a.WorldCenter(sa.center);
                float ra = sa.WorldRadius;
                if (b is SphereCollider)
                {
                    var sb = (SphereCollider)b;
                    Vector3 d = ca - b.WorldCenter(sb.center);
                    float dist = d.magnitude, rr = ra + sb.WorldRadius;
                    if (dist >= rr + margin) return false;
                    n = dist > 1e-6f ? d / dist : Vector3.up; depth = Math.Max(0f, rr - dist);
                    return true;
                }
                var bb = (BoxCollider)b;
                Vector3 bc = b.WorldCenter(bb.center), h = bb.HalfSize, rel = ca - bc;
                Vector3 p = new Vector3(Mathf.Clamp(rel.x, -h.x, h.x), Mathf.Clamp(rel.y, -h.y, h.y), Mathf.Clamp(rel.z, -h.z, h.z));
                Vector3 dd = rel - p;
                float m = dd.magnitude;
                if (m >= ra + margin) return false;
                if (m > 1e-6f) { n = dd / m; depth = Math.Max(0f, ra - m); return true; }
                FaceOut(rel, h, out n, out depth);
                depth += ra;
                return true;
            }
            var ba = (BoxCollider)a;
            var bx = (BoxCollider)b;
            Vector3 r2 = a.WorldCenter(ba.center) - b.WorldCenter(bx.center), hs = ba.HalfSize + bx.HalfSize;
            // Boxes are compared as aligned with the world axes whatever their rotation, here and
            // for sphere against box, unlike Unity's rotated box colliders.
            if (Math.Abs(r2.x) >= hs.x + margin || Math.Abs(r2.y) >= hs.y + margin || Math.Abs(r2.z) >= hs.z + margin) return false;
            FaceOut(r2, hs, out n, out depth);
            return true;
        }

        // For a point rel inside the box of half size h: the axis of least penetration and the depth along it.
        static void FaceOut(Vector3 rel, Vector3 h, out Vector3 n, out float depth)
        {
            float dx = h.x - Math.Abs(rel.x), dy = h.y - Math.Abs(rel.y), dz = h.z - Math.Abs(rel.z);
            if (dy <= dx && dy <= dz) { n = new Vector3(0f, rel.y < 0f ? -1f : 1f, 0f); depth = dy; }
            else if (dx <= dz) { n = new Vector3(rel.x < 0f ? -1f : 1f, 0f, 0f); depth = dx; }
            else { n = new Vector3(0f, 0f, rel.z < 0f ? -1f : 1f); depth = dz; }
            depth = Math.Max(0f, depth);
        }
    }
}
