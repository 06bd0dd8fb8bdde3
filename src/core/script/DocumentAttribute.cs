using System;

namespace core.script
{
    /// <summary>
    /// 外层接口的文档描述。主要用来标注外层脚本使用接口
    /// </summary>
    public class DocumentAttribute : Attribute
    {
        public DocumentAttribute()
        {
        }

        /// <summary>
        /// 接口的名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 样例原型
        /// </summary>
        public string Prototype
        {
            get;
            set;
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 返回值
        /// </summary>
        public string Return
        {
            get;
            set;
        }

        /// <summary>
        /// 参数解释
        /// </summary>
        public string Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// 样例
        /// </summary>
        public string Example
        {
            get;
            set;
        }
    }
}
