// Stand-in for the LeanTween plug-in: a small working replacement. move, moveX and rotateZ run over a
// time (0 sets the value at once) and advance with the frames; pause stops that object's running tweens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class LeanTween
{
    class Tween
    {
        public GameObject target;
        public float time, elapsed;
        public Action<float> apply;
    }

    static List<Tween> tweens = new List<Tween>();

    public static void move(GameObject target, Vector3 to, float time)
    {
        Vector3 from = target.transform.position;
        add(target, time, t => target.transform.position = new Vector3(lerp(from.x, to.x, t), lerp(from.y, to.y, t), lerp(from.z, to.z, t)));
    }

    public static void moveX(GameObject target, float to, float time)
    {
        float from = target.transform.position.x;
        add(target, time, t => target.transform.position.x = lerp(from, to, t));
    }

    public static void rotateZ(GameObject target, float to, float time)
    {
        float from = target.transform.eulerAngles.z;
        add(target, time, t => target.transform.eulerAngles.z = lerp(from, to, t));
    }

    public static void pause(GameObject target)
    {
        tweens.RemoveAll(tween => tween.target == target);
    }

    internal static void advance(float deltaTime)
    {
        foreach (Tween tween in tweens.ToList())
        {
            tween.elapsed += deltaTime;
            if (!tween.target.ended)
            {
                tween.apply(tween.elapsed / tween.time);
            }
            if (tween.target.ended || tween.elapsed >= tween.time)
            {
                tweens.Remove(tween);
            }
        }
    }

    static void add(GameObject target, float time, Action<float> apply)
    {
        if (time <= 0f)
        {
            apply(1f);
            return;
        }
        tweens.Add(new Tween { target = target, time = time, apply = apply });
    }

    // Linear, and exactly the end value once the time is over.
    static float lerp(float from, float to, float t)
    {
        return t >= 1f ? to : from + (to - from) * t;
    }
}
