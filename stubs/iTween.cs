// A small working replacement for the iTween plug-in: MoveAdd along x on the easeOutSine curve, Stop,
// Pause and Resume; Engine.Frame advances the tweens by game time.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {
    class Tween {
        public GameObject target;
        public float from, by, time;
        public double elapsed;
        public bool held;
    }

    static List<Tween> tweens = new List<Tween>();

    public static void MoveAdd(GameObject target, Hashtable args) {
        tweens.Add(new Tween { target = target, from = target.transform.position.x,
            by = Convert.ToSingle(args["x"]), time = Convert.ToSingle(args["time"]) });
    }

    public static void Stop(GameObject target) => tweens.RemoveAll(t => t.target == target);

    public static void Pause() => tweens.ForEach(t => t.held = true);

    public static void Resume() => tweens.ForEach(t => t.held = false);

    internal static void Advance(double seconds) {
        foreach (var t in tweens.FindAll(t => !t.held)) {
            t.elapsed = Math.Min(t.time, t.elapsed + seconds);
            t.target.transform.position.x = t.from + t.by * (float)Math.Sin(t.elapsed / t.time * Math.PI / 2);
            if (t.elapsed >= t.time) tweens.Remove(t);
        }
    }
}
