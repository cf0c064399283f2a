using UnityEngine;
/// <summary>
/// 问题结构
/// </summary>
[System.Serializable]
public class ProblemsConfigureStruct
{
    /// <summary>
    /// Unity serializes these fields by name, so renaming one breaks existing data.
    /// </summary>
    public int qtype; //问题类型
    public string content; //问题内容
    public int language; //语言
    public string qid; //问题tag
}
