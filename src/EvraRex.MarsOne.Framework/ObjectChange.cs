/*
 * Plain data for history: a changeset with its id and comment, and an object change that ties one
 * database object (id, name, type) to a changeset through ChangeSetID, with its kind and SQL
 * content.
 */
using System;
using System.ComponentModel;

namespace EvraRex.MarsOne.Framework
{
    /// <summary>
    /// 一次提交：编号和注释
    /// </summary>
    public class ObjectChangeSet
    {
        public int Id { get; set; }

        public string Comment { get; set; }
    }

    /// <summary>
    /// 一次提交中一个数据库对象的变更
    /// </summary>
    public class ObjectChange
    {
        public int ChangeSetID { get; set; }

        public Guid ObjectID { get; set; }

        public string ObjectName { get; set; }

        public ObjectType ObjectType { get; set; }

        public ChangeType ChangeType { get; set; }

        public string Content { get; set; }
    }

    public enum ChangeType
    {
        /// <summary>
        /// Text is read into these enums by member name, as in Enum.Parse, so renaming a member
        /// breaks existing history files.
        /// </summary>
        Add,
        Update,
        Delete
    }

    /// <summary>
    /// 数据库对象类型，Description 为导出时的文件夹名
    /// </summary>
    public enum ObjectType
    {
        /// <summary>
        /// Util.GetDescription turns a member into its folder name, for example StoredProcedure
        /// gives StoredProcedures.
        /// </summary>
        [Description("Tables")]
        Table,
        [Description("Views")]
        View,
        [Description("StoredProcedures")]
        StoredProcedure,
        [Description("Functions")]
        Function,
        [Description("Triggers")]
        Trigger
    }
}
