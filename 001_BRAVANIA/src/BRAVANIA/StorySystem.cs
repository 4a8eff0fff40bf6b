/*
 * Acts as the root element of a story file: it owns the stories and role configs, holds the word
 * display speeds, and parses tab-separated story text into an element tree. Parsing uses a stack.
 * A "Tag begin" line pushes a new element, or this instance for the root tag; property lines set
 * values on the top element; and a "Tag end" line pops the top element and adds it to the one
 * below. LoadFromFile builds everything in one pass. PartialLoadFromFile loads all but the Story
 * blocks and keeps the split lines in fileLines, which PartialLoadStory then needs in order to
 * parse one named story on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.ComponentModel;
using UnityEngine;
using BRAVANIA.Data;


namespace BRAVANIA
{
    //启动后运行的节点
    [StoryFileElement(null)]
    public class StorySystem : Element
    {
        //属性-------------------------------------------
        [Description("每秒钟显示多少个字，用于台词系统的逐字显示")]
        public int numWordPerSecond { get; set; }
        [Description("自动战斗时，需要用户点击的地方，按字数计算等待时间，然后帮用户自动跳过")]
        public int numWordPerSecondWhenAutoPlay { get; set;}


        //子元素-------------------------
        public MyList<Story> storyList = new MyList<Story>();
        /// <summary>
        /// Looked up by id through GetRoleConfig; AddElement and InsertElement raise a clashing id
        /// by one before storing.
        /// </summary>
        public MyList<RoleConfig> roleConfigList = new MyList<RoleConfig>();


        //只是运行时的成员，并不需要同步给编辑器
        public Story currentStoryParsed = null;
        /// <summary>
        /// Set only by PartialLoadFromFile and read by PartialLoadStory, so PartialLoadStory needs
        /// a prior partial load; LoadFromFile splits into a local array of its own and leaves this
        /// field untouched.
        /// </summary>
        private string[] fileLines;


        public StorySystem(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null)
            :base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            this.name = GetTagName();
            //默认值
            this.numWordPerSecond = 10;
            this.numWordPerSecondWhenAutoPlay = 6;

            Element.GetElementDict();//每个元素类，增加一个实例，放在_elementDict中，用于读取
        }

        //--------------------------接口----------------------------------------------

        public override Element New()
        {
            // Returns a fresh root with the same callbacks; its constructor applies the default
            // speeds, which CopyTo then overwrites for numWordPerSecond.
            return new StorySystem(this.onBegin, this.onUpdate, this.onEnd, this.onClick);
        }


        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);
            StorySystem s = element as StorySystem;
            if (s == null)
            {
                return false;
            }

            //只管拷贝，不管同名字
            for (int i = 0; i < this.storyList.Count; i++)
            {
                s.AddElement(this.storyList[i].Clone());
            }
            for (int i = 0; i < this.roleConfigList.Count; i++)
            {
                s.AddElement(this.roleConfigList[i].Clone());
            }

            s.currentStoryParsed = null;
            s.numWordPerSecond = this.numWordPerSecond;

            return true;
        }


        public override void OnElementEnd()
        {
            base.OnElementEnd();
            // The loaders call this after the root's end line, inside their per-line try block, so
            // the exception is caught and only logged, and a zero speed does not stop loading.
            if (this.numWordPerSecond == 0)
            {
                throw new Exception("StorySystem-numWorldPerSecond cannt be zero!");
            }
        }

        public override bool AddElement(BRAVANIA.Element element)
        {
            //向storyList或roleConfigList中添加
            if (element is Story)
            {
                Story s = element as Story;
                // The duplicate check runs once: for example, a second story named intro becomes
                // intro_clone, and the renamed value is not checked again.
                if (GetStory(s.name) != null)
                {
                    s.name += "_clone";//story不能重名，否则读表失败的时候无法定位错误
                }
                storyList.Add(s);
                base.AddElement(s);
            }
            else if (element is RoleConfig)
            {
                RoleConfig s = element as RoleConfig;
                if (GetRoleConfig(s.id) != null)
                {
                    // A clashing id is raised by one, so 3 becomes 4 when 3 is already taken; the
                    // new value is not checked again.
                    s.id++;
                }
                roleConfigList.Add(s);
                base.AddElement(element);
            }
            else
            {
                return false;
            }

            return true;
        }

        public override bool InsertElement(Element index, Element element)
        {
            //向storyList或roleConfigList中添加
            if (element is Story)
            {
                Story s = element as Story;
                if (GetStory(s.name) != null)
                {
                    s.name += "_clone";//故事名不允许重复
                }
                // Places the new story at the current position of index, ahead of it.
                storyList.Insert(storyList.IndexOf(index as Story), s);
                base.AddElement(s);
            }
            else if (element is RoleConfig)
            {
                RoleConfig s = element as RoleConfig;
                if (GetRoleConfig(s.id) != null)
                {
                    s.id++;//ID，不允许重复
                }
                roleConfigList.Insert(roleConfigList.IndexOf(index as RoleConfig), s);
                base.AddElement(element);
            }
            return false;
        }

        public override bool DeleteElement(Element element)
        {
            if (element is Story)
            {
                storyList.Remove(element as Story);
                base.DeleteElement(element);
            }
            else if (element is RoleConfig)
            {
                RoleConfig s = element as RoleConfig;
                roleConfigList.Remove(s);
                base.DeleteElement(element);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts every child property change without checking it.
        /// </summary>
        public override bool OnChildElementPropertyChanged(Element element, string propertyName, object oldValue)
        {
            return true;
        }

        /// <summary>
        /// The loaders test this to push this instance itself, instead of a new one, when they meet
        /// the root's begin tag.
        /// </summary>
        public override bool IsRootElement()
        {
            return true;
        }

        public override void OnElementBegin()
        {
        }

        //--------------扩展接口-----------------------
        public Story GetStory(string name)
        {
            // Returns the first story with exactly that name, or null when none matches, which
            // AddElement treats as no clash.
            return storyList.Find(x => x.name == name);
        }

        public RoleConfig GetRoleConfig(int id)
        {
            // Returns the first config with that id, or null when the id is unused.
            return roleConfigList.Find(x => x.id == id);
        }

        /*
         * 该接口将从特定文件读取数据，然后直接解析
         */
        public bool LoadFromFile(string filename)
        {
            // Each stack entry is an element whose begin line has been read but not its end line;
            // the top entry receives property lines.
            Stack<Element> elementStack = new Stack<Element>(); //栈结构
            string[] fileLines = null;

            string fileContent = DataManager.Instance.ReadContent(filename);
            // Splitting on both '\r' and '\n' with empty entries removed handles CRLF and LF
            // endings alike and drops blank lines.
            fileLines = fileContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);


            //动态创建ELement对象，然后添加到栈顶元素，如果有，则设置相应的数据
            char[] charArray = new char[] { '\t' };
            for (int i = 0; i < fileLines.Length; i++)
            {
                // Only tabs are trimmed from the ends, so tab indentation is ignored, while
                // leading spaces would stay part of the first word.
                string line = fileLines[i].Trim(charArray);
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }

                string[] wordArray = line.Split(charArray);

                MyList<string> wordList = new MyList<string>();
                foreach (string word in wordArray)
                {
                    wordList.Add(word);
                }

                // A lone word is paired with an empty value: a line holding only "title" sets
                // property title to an empty string, and a tag on its own fails the begin/end test
                // below.
                if (wordList.Count == 1)
                {
                    wordList.Add(string.Empty);
                }

                //须有2个单词
                if (wordList.Count < 2)
                {
                    System.Console.WriteLine("Read table(" + filename + ")error, bad line(" + line + ")format");
                    continue;
                }

                //是关键词
                try
                {
                    Element element;//需要动态创建的类对象
                    // The first word is looked up among the registered element tags; a hit makes
                    // the line a begin or end marker, and a miss makes it a property line.
                    if (Element.GetElementDict().TryGetValue(wordList[0], out element))
                    {
                        //第1个单词为元素标志
                        if (wordList[1] == "begin")
                        {
                            // For the root tag, this instance itself is pushed, so the file's top
                            // block fills the object LoadFromFile was called on.
                            elementStack.Push(element.IsRootElement() ? this : element.New());
                            elementStack.Peek().OnElementBegin();

                            //一个storyFile，只允许有一个ss元素
                            if ((elementStack.Peek().GetTagName() == this.GetTagName()) && elementStack.Count > 1)
                            {
                                // A second root begin nested anywhere below the first stops the
                                // whole load with false.
                                System.Console.WriteLine("StorySystem-only one ({0}) allowed in the file!", this.GetTagName());
                                return false;
                            }
                        }
                        else if (wordList[1] == "end")
                        {
                            //如果发现读取的类型与栈顶对象类型不一致，显然格式错了
                            if (element.GetType() != elementStack.Peek().GetType())
                            {
                                // The registered prototype's type for the end tag must equal the
                                // type on top of the stack, so a Group end while a Trace is open
                                // aborts with false; an end line with an empty stack throws from
                                // Peek and is only logged.
                                System.Console.WriteLine("StorySystem-end element name doesn't consistent with element parsed!", filename, line);
                                return false;
                            }
                            element = elementStack.Pop();//弹出栈

                            //对于group、trace、event，需要添加到上级元素
                            //比如add group进ss元素
                            Element parentElement = elementStack.Count > 0 ? elementStack.Peek() : null;
                            if (parentElement != null)
                            {
                                // The parent link is set before AddElement. A child the parent
                                // refuses is only logged and is still finished below, though no
                                // parent list holds it.
                                element.parent = parentElement;
                                if (parentElement.AddElement(element) == false)
                                {
                                    System.Console.WriteLine("StorySystem-parent element({0}) add child element({1}) failed!", parentElement.name, element.name);
                                }
                            }

                            // Runs after the child is attached, so checks such as Group's end
                            // trace test see every trace that was added while the block was open.
                            element.OnElementEnd();
                        }
                        else
                        {
                            // Any second word other than begin or end after a tag aborts the load.
                            System.Console.WriteLine("StorySystem-Read table({0}) error, bad line({0}) format, element tag error!", filename, line);
                            return false;
                        }
                    }
                    //不是关键词
                    else
                    {
                        //属性或属性值为空
                        if (elementStack.Count == 0)
                        {
                            // A property line before any begin line has no element to receive it,
                            // so the load aborts.
                            System.Console.WriteLine("StorySystem-Read table({0})error, bad line({1})format, not in a element.", filename, line);
                            return false;
                        }
                        // OnProperty is notified before SetPropertyData applies the value; both
                        // receive the raw name and value strings.
                        elementStack.Peek().OnProperty(wordList[0], wordList[1]);
                        elementStack.Peek().SetPropertyData(wordList[0], wordList[1]);
                    }
                }
                catch (Exception e)
                {
                    // An exception from one line is logged and the loop moves on to the next line,
                    // so a true result means no early format error, not that every line was
                    // applied.
                    System.Console.WriteLine("StorySystem-exception({0}), read file failed!", e.ToString());
                }
            }//end of for
            return true;
        }



        //去掉stories部分
        public bool PartialLoadFromFile(string filename)
        {
            Stack<Element> elementStack = new Stack<Element>(); //栈结构

            string fileContent = DataManager.Instance.ReadContent(filename);
            // Stored in the field, unlike in LoadFromFile, so PartialLoadStory can later parse a
            // single story from the same lines without reading the file again.
            fileLines = fileContent.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);


            //动态创建ELement对象，然后添加到栈顶元素，如果有，则设置相应的数据
            bool trigger = false;
            char[] charArray = new char[] { '\t' };
            for (int i = 0; i < fileLines.Length; i++)
            {
                string line = fileLines[i].Trim(charArray);
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }

                string[] wordArray = line.Split(charArray);

                MyList<string> wordList = new MyList<string>();
                foreach (string word in wordArray)
                {
                    wordList.Add(word);
                }

                if (wordList.Count == 1)
                {
                    wordList.Add(string.Empty);
                }

                //须有2个单词
                if (wordList.Count < 2)
                {
                    System.Console.WriteLine("Read table(" + filename + ")error, bad line(" + line + ")format");
                    continue;
                }

                //是关键词
                try
                {
                    Element element;//需要动态创建的类对象
                    if (Element.GetElementDict().TryGetValue(wordList[0], out element))
                    {
                        //第1个单词为元素标志
                        if (wordList[1] == "begin")
                        {
                            // Story begin and end lines are matched by the class name and never
                            // pushed; they only switch trigger, which stays true between them.
                            if(wordList[0] == typeof(Story).Name)
                            {
                                trigger = true;
                                continue;
                            }
                            elementStack.Push(element.IsRootElement() ? this : element.New());
                            elementStack.Peek().OnElementBegin();

                            //一个storyFile，只允许有一个ss元素
                            if ((elementStack.Peek().GetTagName() == this.GetTagName()) && elementStack.Count > 1)
                            {
                                System.Console.WriteLine("StorySystem-only one ({0}) allowed in the file!", this.GetTagName());
                                return false;
                            }
                        }
                        else if (wordList[1] == "end")
                        {
                            if (wordList[0] == typeof(Story).Name)
                            {
                                trigger = false;
                                continue;
                            }
                            //如果发现读取的类型与栈顶对象类型不一致，显然格式错了
                            if (element.GetType() != elementStack.Peek().GetType())
                            {
                                System.Console.WriteLine("StorySystem-end element name doesn't consistent with element parsed!", filename, line);
                                return false;
                            }
                            element = elementStack.Pop();//弹出栈

                            //对于group、trace、event，需要添加到上级元素
                            //比如add group进ss元素
                            Element parentElement = elementStack.Count > 0 ? elementStack.Peek() : null;
                            if (parentElement != null)
                            {
                                element.parent = parentElement;
                                if (parentElement.AddElement(element) == false)
                                {
                                    System.Console.WriteLine("StorySystem-parent element({0}) add child element({1}) failed!", parentElement.name, element.name);
                                }
                            }

                            element.OnElementEnd();
                        }
                        else
                        {
                            System.Console.WriteLine("StorySystem-Read table({0}) error, bad line({0}) format, element tag error!", filename, line);
                            return false;
                        }
                    }
                    //不是关键词
                    else
                    {
                        //属性或属性值为空
                        if (elementStack.Count == 0)
                        {
                            System.Console.WriteLine("StorySystem-Read table({0})error, bad line({1})format, not in a element.", filename, line);
                            return false;
                        }
                        //skip story
                        if (trigger)
                        {
                            // While trigger is set, property lines inside a Story block are
                            // dropped instead of being applied to the element on top of the stack.
                            continue;
                        }
                        elementStack.Peek().OnProperty(wordList[0], wordList[1]);
                        elementStack.Peek().SetPropertyData(wordList[0], wordList[1]);
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("StorySystem-exception({0}), read file failed!", e.ToString());
                }
            }//end of for

            return true;
        }

        public bool PartialLoadStory(string storyName)
        {
            // The markers are compared with raw, untrimmed lines. The begin line must therefore
            // start with "Story", a tab and "begin", and the very next line must be exactly a tab,
            // "name", a tab and the story name, with nothing after it.
            string beginTagName = typeof(Story).Name + "\t" + "begin";
            string nameTagName = "\t" + "name" + "\t" + storyName;
            string endTagName = typeof(Story).Name + "\t" + "end";
            int begin = -1, end = -1;
            // The scan takes the first Story begin whose next line names storyName, then the first
            // Story end after it; a begin line for another story is passed over because its name
            // line does not match.
            for (int i = 0; i < fileLines.Length; i++)
            {
                if (begin < 0 && fileLines[i].StartsWith(beginTagName))
                {
                    if (fileLines[i + 1] == nameTagName)
                    {
                        begin = i;
                    }
                }
                else if(begin >= 0 && fileLines[i].StartsWith(endTagName))
                {
                    end = i;
                    break;
                }
            }

            // Both markers must be found; otherwise a Unity warning is logged and nothing is
            // parsed.
            if(begin < 0 || end < 0)
            {
                Debug.LogWarning(string.Format("story(name={0}) doesn't exist", storyName));
                return false;
            }

            Stack<Element> elementStack = new Stack<Element>(); //栈结构
            // Seeding the stack with this makes the root the parent of the story, so popping the
            // story's end line adds it through AddElement; loading a story named intro twice
            // leaves both intro and intro_clone.
            elementStack.Push(this);

            //动态创建ELement对象，然后添加到栈顶元素，如果有，则设置相应的数据
            char[] charArray = new char[] { '\t' };

            // Only the lines from the Story begin to its end, inclusive, are parsed, with the same
            // per-line rules as LoadFromFile.
            for (int i = begin; i <= end; i++)
            {
                string line = fileLines[i].Trim(charArray);
                if (line.Length == 0 || line.StartsWith("//"))
                {
                    continue;
                }

                string[] wordArray = line.Split(charArray);

                MyList<string> wordList = new MyList<string>();
                foreach (string word in wordArray)
                {
                    wordList.Add(word);
                }

                if (wordList.Count == 1)
                {
                    wordList.Add(string.Empty);
                }

                //须有2个单词
                if (wordList.Count < 2)
                {
                    System.Console.WriteLine("Read stories.txt error, bad line(" + line + ")format");
                    continue;
                }

                //是关键词
                try
                {
                    Element element;//需要动态创建的类对象
                    if (Element.GetElementDict().TryGetValue(wordList[0], out element))
                    {
                        //第1个单词为元素标志
                        if (wordList[1] == "begin")
                        {
                            elementStack.Push(element.IsRootElement() ? this : element.New());
                            elementStack.Peek().OnElementBegin();

                            //一个storyFile，只允许有一个ss元素
                            if ((elementStack.Peek().GetTagName() == this.GetTagName()) && elementStack.Count > 1)
                            {
                                System.Console.WriteLine("StorySystem-only one ({0}) allowed in the file!", this.GetTagName());
                                return false;
                            }
                        }
                        else if (wordList[1] == "end")
                        {
                            //如果发现读取的类型与栈顶对象类型不一致，显然格式错了
                            if (element.GetType() != elementStack.Peek().GetType())
                            {
                                System.Console.WriteLine("StorySystem-end element name doesn't consistent with element parsed(line={0})!", line);
                                return false;
                            }
                            element = elementStack.Pop();//弹出栈

                            //对于group、trace、event，需要添加到上级元素
                            //比如add group进ss元素
                            Element parentElement = elementStack.Count > 0 ? elementStack.Peek() : null;
                            if (parentElement != null)
                            {
                                element.parent = parentElement;
                                if (parentElement.AddElement(element) == false)
                                {
                                    System.Console.WriteLine("StorySystem-parent element({0}) add child element({1}) failed!", parentElement.name, element.name);
                                }
                            }

                            element.OnElementEnd();
                        }
                        else
                        {
                            System.Console.WriteLine("StorySystem-Read error, bad line({0}) format, element tag error!", line);
                            return false;
                        }
                    }
                    //不是关键词
                    else
                    {
                        //属性或属性值为空
                        if (elementStack.Count == 0)
                        {
                            System.Console.WriteLine("StorySystem-Read error, bad line({0})format, not in a element.", line);
                            return false;
                        }
                        elementStack.Peek().OnProperty(wordList[0], wordList[1]);
                        elementStack.Peek().SetPropertyData(wordList[0], wordList[1]);
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine("StorySystem-exception({0}), read file failed!", e.ToString());
                }
            }//end of for
            return true;
        }

        /// <summary>
        /// 把前面的story都清除掉
        /// </summary>
        public void ClearAllStories()
        {
            // Only storyList is emptied; role configs and word speeds stay as they are.
            storyList.Clear();
        }
    }
}
