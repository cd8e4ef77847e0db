using System;

namespace BDFramework.UI
{
    /// <summary>
    /// Sets UI and Data Binding
    /// </summary>
    public class BindModel : Attribute
    {
        /// <summary>
        /// Stored exactly as given, with no check, so a null or empty name is kept.
        /// </summary>
        public string Name;
        public BindModel(string name)
        {
            this.Name = name;
        }
    }

    /// <summary>
    /// 组件设置
    /// </summary>
    public class ComponentAttribute : Attribute
    {
        /// <summary>
        /// 绑定组件
        /// </summary>
        /// <param name="toolTag_fieldname">tag名类型:成员名</param>
        /// <param name="componentEnum"></param>
        /// <param name="componentField"></param>
        public ComponentAttribute(string toolTag_fieldname, ComponentType componentEnum, string componentField)
        {
            // This overload leaves CustomField at its default, so consumers must check which of
            // the two binding fields was set.
            this.ToolTag_FieldName = toolTag_fieldname;
            this.ComponentType = componentEnum;
            this.ComponentField = componentField;
        }

        /// <summary>
        /// 绑定自定组件
        /// </summary>
        /// <param name="toolTag_fieldname">tag名类型:成员名</param>
        /// <param name="componentEnum"></param>
        /// <param name="customField"></param>
        public ComponentAttribute(string toolTag_fieldname, ComponentType componentEnum, CustomField customField)
        {
            // This overload leaves ComponentField null; only CustomField carries the binding.
            this.ToolTag_FieldName = toolTag_fieldname;
            this.ComponentType = componentEnum;
            this.CustomField = customField;
        }

        /// <summary>
        /// tag名类型:成员名 
        /// </summary>
        public string ToolTag_FieldName { get; private set; }

        /// <summary>
        /// 基础组件枚举
        /// </summary>
        public ComponentType ComponentType { get; private set; }

        /// <summary>
        /// 绑定用类成员名
        /// </summary>
        public string ComponentField { get; private set; }

        /// <summary>
        /// 自定义组件绑定
        /// </summary>
        public CustomField CustomField { get; private set; }
    }

    /// <summary>
    /// 用于找到适配的对应Transfrom逻辑类
    /// </summary>
    public class TransformPath : Attribute
    {
        /// <summary>
        /// Slash-separated path below the window root, as in "TitleBar/back"; an empty segment or
        /// wrong name will not match a child.
        /// </summary>
        public string Path;
        public TransformPath(string path)
        {
            this.Path = path;
        }
    }
}
