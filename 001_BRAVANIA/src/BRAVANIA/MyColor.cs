/*
 * Serializable RGBA color stored as four integers on a 0-255 scale. It is written and read as
 * "r,g,b,a" text and converted to a Unity Color by dividing each channel by 255.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace BRAVANIA
{
    public class MyColor
    {
        public MyColor(int _r = 255, int _g = 255, int _b = 255, int _a = 255)
        {
            r = _r;
            g = _g;
            b = _b;
            a = _a;
        }
        public MyColor(MyColor _c)
        {
            r = _c.r;
            g = _c.g;
            b = _c.b;
            a = _c.a;
        }

        public static MyColor FromString(string value)
        {
            // Starts as opaque white. Text with fewer than four comma-separated parts keeps that
            // default, extra parts are ignored, and non-integer parts throw.
            MyColor c = new MyColor(255, 255, 255, 255);
            string[] ss = value.Split(',');
            if (ss.Length >= 4)
            {
                c.r = int.Parse(ss[0]);
                c.g = int.Parse(ss[1]);
                c.b = int.Parse(ss[2]);
                c.a = int.Parse(ss[3]);
            }
            return c;
        }

        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3}", r, g, b, a);
        }

        /*可以被序列化*/
        public int r;
        public int g;
        public int b;
        public int a;

        public UnityEngine.Color toUnityColor()
        {
            // No clamping is applied: 128 gives about 0.502, and 300 gives about 1.18.
            return new UnityEngine.Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }

        /*和Unity交互的操作符重载在最下面*/
        /*定义类型转换（与Color）*/
        public static implicit operator UnityEngine.Color(MyColor color)
        {
            return color.toUnityColor();
        }
    }
}
