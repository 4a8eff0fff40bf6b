/*
 * Metadata attribute for script variables and functions; its six string properties only hold text
 * for whatever reads the attribute, and nothing here checks them.
 */
using System;

namespace core.script
{
    /// <summary>
    /// 用于定义脚本变量/函数的属性.
    /// </summary>
    public class DocumentAttribute : Attribute
    {
        public string Name
        {
            get;
            set;
        }

        public string Prototype
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string Return
        {
            get;
            set;
        }

        public string Parameters
        {
            get;
            set;
        }

        public string Example
        {
            get;
            set;
        }
    }
}
