/*
 * Three-float vector stored in story files as "x,y,z" text, written and read with the invariant
 * culture. Its arithmetic operators always return a new Vector, and an implicit conversion yields
 * a Unity Vector3.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;
using UnityEngine;

namespace BRAVANIA
{
    /*vector是记录在流程文件中的，而非Unity中的，所以用起来要格外小心*/
    public class Vector
    {
        public Vector(float _x = 0, float _y = 0, float _z = 0)
        {
            x = _x;
            y = _y;
            z = _z;
        }
        public Vector(Vector a)
        {
            x = a.x;
            y = a.y;
            z = a.z;
        }

        /// <summary>
        /// A single mutable instance shared by every field initialised from it; writing to its
        /// components would change zero everywhere.
        /// </summary>
        public static Vector zero = new Vector(0, 0, 0);

        public static Vector FromString(string str)
        {
            Vector v = new Vector(0, 0, 0);
            string[] ss = str.Split(',');
            // Fewer than three parts leave the zero vector, so "1,2" gives 0,0,0, while "1.5,0,-2"
            // gives 1.5, 0, -2. Extra parts are ignored.
            if (ss.Length >= 3)
            {
                // Single.Parse uses the invariant culture, so the decimal separator matches the
                // one ToString wrote.
                v.x = Single.Parse(ss[0], CultureInfo.InvariantCulture);
                v.y = Single.Parse(ss[1], CultureInfo.InvariantCulture);
                v.z = Single.Parse(ss[2], CultureInfo.InvariantCulture);
            }
            return v;
        }
        public override string ToString()
        {
            // The output uses the same comma layout that FromString reads.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", x, y, z);
        }

        /*可以被序列化*/
        public float x;
        public float y;
        public float z;

        public UnityEngine.Vector3 toVector3()
        {
            return new UnityEngine.Vector3(x, y, z);
        }
        /*和Unity交互的操作符重载在最下面*/
        //同属性值运算符重载
        public static Vector operator -(Vector a)
        {
            return new Vector(-a.x, -a.y, -a.z);
        }
        //减法运算符重载
        public static Vector operator -(Vector a, Vector b)
        { 
            return new Vector(a.x - b.x, a.y - b.y, a.z - b.z);
        }
        //数乘运算符重载
        public static Vector operator *(float d, Vector a)
        {
            return new Vector(d * a.x, d * a.y, d * a.z);
        }
        public static Vector operator *(Vector a, float d)
        {
            return new Vector(d * a.x, d * a.y, d * a.z);
        }
        //加法运算符重载
        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.x + b.x, a.y + b.y, a.z + b.z);
        }
       
        //定义类型转换（与Vector3）
        public static implicit operator UnityEngine.Vector3(Vector v)
        {
            // Throws NullReferenceException when v is null.
            return v.toVector3();
        }
    }
}
