/*
 * Script function with no arguments whose value is the shared UniverseArea instance; Init accepts
 * any argument list and Execute does nothing, so Value is the same object on every read.
 */
using core.area;
using core.script.expression;

namespace core.script.function
{
    /// <summary>
    /// 创建宇宙区域（一定选中）
    /// </summary>
    [Document(Name = "CreateUniverseArea", Prototype = "CreateUniverseArea()", Description = "创建宇宙区域（一定选中）",
        Return = "区域对象", Example = "CreateUniverseArea()")]
    public class CreateUniverseArea : IFunction
    {
        public bool Init(core.script.expression.IExpression[] parameters)
        {
            return true;
        }

        public object Value
        {
            get { return UniverseArea.Instance; }
        }

        public void Execute(core.script.Runtime rt)
        {
        }
    }
}
