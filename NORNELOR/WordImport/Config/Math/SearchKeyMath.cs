/*
 * Supplies the math-paper keywords on top of the shared base.
 */
namespace NORNELOR.WordImport.Config.Math
{
    /// <summary>
    /// 数学试题的关键字：题型标题为“一、选择题”，综合题含小题
    /// </summary>
    public class SearchKeyMath : SearchKey
    {
        public SearchKeyMath(MarkupTemplateMath markup) : base(markup)
        {
            // For example, for "一、选择题（每题5分）" the type group captures "选择题".
            QuestionTypeKey = @"^[\s\u3000]*[一二三四五六七八九十]+、[\s\u3000]*(?<type>[^\s\u3000（(，,。：:]+?题|[^\s\u3000（(，,。：:]+)";
            ComplexType = "综合题";
            ChoiceTypeKey = "选择";
        }
    }
}
