/*
 * Abstract node of the story tree that the story-file types derive from. Each node keeps a name, a
 * parent link and four callbacks, and Clone copies it by calling the subclass's New and then the
 * CopyTo chain. GetElementDict finds the attributed types in the BRAVANIA namespace by reflection
 * and keeps one prototype instance per type name. SetPropertyData and GetPropertiesNameValue turn
 * public properties to and from text, while the virtual hooks run during file reading
 * (OnElementBegin, OnProperty, OnElementEnd), at replay (Reset) and during play (OnBegin,
 * OnUpdate, OnEnd, End).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace BRAVANIA
{
    /// <summary>
    /// 流程的基本元素
    /// 以下8中对象可以作为子对象被包含在其他对象中，并且如果一个父对象拥有子对象t，父对象只能保存处理子对象t的接口
    /// 例如：事件T：character可以拥有或者触发角色出场，退场，恢复原状的事件
    /// 故事G：Event
    /// 剧本S：Group
    /// 对话组F：Trace
    /// 角色出现C:T                            
    /// 角色退场H:T
    /// 角色恢复原状态K：T
    /// 台词L:T  
    /// ......
    /// </summary>
    public abstract class Element
    {
        /// <summary>
        /// Any of the four callbacks may be null; the On methods below check for null before
        /// invoking them.
        /// </summary>
        public Element(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null)
        {
            onBegin = _onBegin;
            onUpdate = _onUpdate;
            onEnd = _onEnd;
            onClick = _onClick;
            name = string.Empty;
        }

        /// <summary>
        /// 生成同类型的新元素
        /// </summary>
        public abstract Element New();

        /// <summary>
        /// 交给工具框架字符串转换接口就可以了
        /// </summary>
        public static ParseString parser = null;

        /*工厂类*/
        private static Dictionary<string, Element> elementDict = null;

        /// <summary>
        /// 元素名字用于索引或者键值
        /// 该元素同一个group下，trace之间的名字不能相同。
        /// story之间的名字也不能相同
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Element")]
        [System.ComponentModel.DescriptionAttribute("元素名字用于索引或者键值\\n该元素同一个group下，trace之间的名字不能相同。\\nstory之间的名字也不能相同")]
        public string name { get; set; }
        //父节点
        public Element parent;

        //op methods
        public Callback onBegin;
        public Callback onUpdate;
        public Callback onEnd;
        public Callback onClick;
        
        /*拥有StoryFileElement属性的是可以直接用于Story流程文件的组成部分*/
        public static Dictionary<string, Element> GetElementDict()
        {
            // The dictionary is built on the first call and cached in a static field, so every
            // later call returns the same dictionary and the same prototype instances.
            if (elementDict != null)
                return elementDict;
            elementDict = new Dictionary<string, Element>();
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type t in types)
            {
                // Types outside the BRAVANIA namespace are skipped even if they carry the
                // attribute.
                if(t.Namespace != "BRAVANIA")
                   continue;
                if (StoryFileElement.Get(t) != null)
                {
                      // Four null arguments match the four optional Callback parameters of the
                      // shown constructors; an attributed type without such a constructor makes
                      // CreateInstance throw.
                      object[] objs = new object[4];
                      Element n = Activator.CreateInstance(t, objs) as Element;
                      // Keyed by the short type name, such as "LineEvent", which is also what
                      // GetTagName returns.
                      elementDict.Add(t.Name, n);
                }
            }
            return elementDict;
        }

        public bool IsParentTypeOf(Element childElement)
        {
            StoryFileElement sfe = StoryFileElement.Get(childElement.GetType());
            if (sfe == null)
            {
                return false;
            }
            else
            {
                // Uses exact type equality, so a parent whose type derives from the declared
                // parentType does not match. For example, LineEvent declares Trace, so only a
                // Trace instance returns true for a LineEvent child.
                return (sfe.parentType == this.GetType());
            }
        }

        //和另一个对象是否是来自于同一个父对象
        public bool HasSameParentType(Element element)
        {
            StoryFileElement sfe = StoryFileElement.Get(element.GetType());
            StoryFileElement sfe2 = StoryFileElement.Get(this.GetType());
            // Returns false when either type lacks the attribute, so two unattributed elements
            // never count as siblings.
            return (sfe != null) && (sfe2 != null) && (sfe.parentType == sfe2.parentType);
        }

        public Element Clone()
        {
            // For types whose New returns null, such as EffectEvent, CopyTo receives null and
            // Clone returns null.
            Element element = New();
            CopyTo(element);
            return element;
        }

        public virtual bool CopyTo(Element element)
        {
            if (element == null)
                return false;
            element.name = this.name;
            // The copy points to the source's parent but is not in that parent's child list;
            // Trace.CopyTo passes each clone through AddElement, which resets the parent to the
            // new Trace.
            element.parent = this.parent;

            element.onBegin = this.onBegin;
            element.onUpdate = this.onUpdate;
            element.onClick = this.onClick;
            element.onEnd = this.onEnd;
            return true;
        }

        public virtual bool AddElement(Element element)
        {
            element.parent = this;
            return true;
        }

        /*在editor中，可能需要插入原件*/
        public virtual bool InsertElement(Element index, Element element)
        {
            // A null position falls back to appending.
            if (index == null)
                return AddElement(element);
            element.parent = this;
            return true;
        }

        public virtual bool DeleteElement(Element element)
        {
           element.parent = null;
           return true;
        }

        /*在显示对象的还需要针对子对象进行额外的操作。
        例如，story会根据子对象名字的修改，修改在stroy.Name_ElementIndexDict字典中的键值对
        */
        public virtual bool OnChildElementPropertyChanged(Element element, string propertyName, object oldValue)
        {
            return true;
        }

        /*扩展性函数，方便在GUI中对于属性的控制*/
        public virtual bool IsAllowChangePosition()
        {
            return false;
        }

        public string GetTagName()
        {
            return GetType().Name;
        }
        /// <summary>
        /// 用于菜单，Event当然不应该开启和关闭菜单
        /// </summary>
        /// <returns></returns>
        public string GetBeginTag()
        {
            // The tag and the marker are separated by a tab, as in "Trace\tbegin".
            return GetTagName() + "\tbegin";
        }

        public string GetEndTag()
        {
            return GetTagName() + "\tend";
        }

        public virtual bool IsRootElement()
        {
            return false;
        }
       
        // 读文件的时候会用到，分配原始空间,尽量不要在这里生成东西
        public virtual void OnElementBegin()
        {
        }

        //来自于读取事件文件
        public virtual void OnProperty(string _key, string _value)
        {
        }

        //尽量不要在这里执行新生成的操作
        public virtual void OnElementEnd()
        {
        }

        //每次开始重播时都会调用
        public virtual void Reset()
        { 
        }

        //叶子结点的autobegin，autoend在环境初始化时，由上层发送到叶子结点
        public virtual void OnBegin()
        {
            // Each On method passes this element to its callback and ignores the bool the callback
            // returns.
            if (this.onBegin != null)
            {
                this.onBegin(this);
            }
        }

        public virtual void OnUpdate()
        {
            if (this.onUpdate != null)
            {
                this.onUpdate(this);
            }
        }
        public virtual void OnEnd()
        {
            if (this.onEnd != null)
            {
                this.onEnd(this);
            }
        }

        public virtual void End()
        { 
        }

        /*提供默认序列化元素属性的接口*/
        public void SetPropertyData(string name, string value)
        {
             System.Type type = this.GetType();

             // Looks up a public property by exact name; an unknown key is logged and ignored
             // rather than thrown.
             System.Reflection.PropertyInfo propertyInfo = type.GetProperty(name);
             if (propertyInfo == null)
             {
                 Console.WriteLine("StorySystem-SetPropertyData-element(tag:{0},name:{1}) property({2}) doesn't exist!", GetTagName(), this.name ,name);
                 return;
             }

             object v = null;
             // Dispatch is on the property type's short name, so only int, bool, float, string,
             // Vector and MyColor properties can be set. Parse failures on malformed text
             // propagate as exceptions.
             if (propertyInfo.PropertyType.Name == "Int32")
            {
                 v = Int32.Parse(value);
             }
             else if (propertyInfo.PropertyType.Name == "Boolean")
             {
                 v = Boolean.Parse(value);
             }
             else if (propertyInfo.PropertyType.Name == "Single")
             {
                 v = Single.Parse(value);
             }
             else if (propertyInfo.PropertyType.Name == "String")
             {
                 // Turns the two-character sequence backslash-n into a real newline, the reverse
                 // of what GetPropertiesNameValue writes.
                 v = value.Replace(@"\n", "\n");
             }
             else if (propertyInfo.PropertyType.Name == "Vector")
             {
                 v = Vector.FromString(value);
             }
             else if (propertyInfo.PropertyType.Name == "MyColor")
             {
                 v = MyColor.FromString(value);

             }
             else
             {
                 /*此属性类型不是工具框架需要的类型，无法解析*/
                 Console.WriteLine("SetFieldData-field type isn't expected!");
                 return;
            }
			
             propertyInfo.SetValue(this, v, null);
        }

        public delegate bool Callback(Element _element);
        public delegate string ParseString(string origin);

		public MyList<string> GetPropertiesNameValue(){

	    System.Type type = this.GetType(); 
        // Includes inherited properties such as name and delayTime.
        System.Reflection.PropertyInfo[] propertyInfos = type.GetProperties();
		MyList<string> list = new MyList<string>();
        foreach (System.Reflection.PropertyInfo propertyInfo in propertyInfos)
        {
            // A null property value is written as an empty string.
            string value = string.Empty;
            object obj = propertyInfo.GetValue(this, null);
            if (obj != null)
            {
                value = obj.ToString();
            }	
			// Real newlines become backslash-n, so each property stays on one line;
			// SetPropertyData reverses this for string properties.
			if(value is string)
				value = value.Replace("\n" , @"\n");
		     // Each entry reads tab, property name, tab, value, as in "\tdelayTime\t1.5".
		     list.Add("\t"+ propertyInfo.Name + "\t" + value);
        }
		return list;
		}
	}
}
