/*
 * Checks a parsed Examination and fills four result lists: errors, warnings, a description of the
 * paper and a verdict. Start clears all four lists and then checks every question. A choice
 * question with no options is an error. Each question, or each of its sub-questions, is checked
 * for a blank answer (an error) and a blank analysis (a warning). After that the questions are
 * counted by type, and the verdict is written from the error and warning counts.
 */
using System.Linq;
using NORNELOR.WordImport.DocParse.Entities;

namespace NORNELOR.WordImport.DocParse.Regulation
{
    /// <summary>
    /// 试卷检查：没有答案、选择题没有选项为错误，没有解析为警告
    /// </summary>
    public class ResultChecker
    {
        private readonly Examination _examination;

        public ResultChecker(Examination examination)
        {
            _examination = examination;
            Evaluate = new AfterParserAbstractResult("检查结果");
            Discribe = new AfterParserAbstractResult("检查说明");
            Error = new AfterParserAbstractResult("错误列表");
            Warning = new AfterParserAbstractResult("警告列表");
        }

        public AfterParserAbstractResult Evaluate { get; private set; }
        public AfterParserAbstractResult Discribe { get; private set; }
        public AfterParserAbstractResult Error { get; private set; }
        public AfterParserAbstractResult Warning { get; private set; }

        public void Start()
        {
            // The lists are cleared first so that calling Start again after re-parsing does not
            // add its messages to the old ones.
            foreach (AfterParserAbstractResult r in new[] { Evaluate, Discribe, Error, Warning })
                r.Content.Clear();
            foreach (Question q in _examination.Questions)
            {
                string name = string.Format("第{0}题（{1}）", q.Number, q.Type);
                // This check is separate from the answer checks below, so one choice question can
                // report both a missing option list and a missing answer.
                if (q.IsChoice && q.Options.Count == 0)
                    Error.Content.Add(name + "没有选项");
                // A question is checked as a whole when it has no sub-questions or has its own
                // non-blank answer. Otherwise each sub-question is checked under a name that adds
                // its number, and the parent's own analysis is not checked.
                if (q.SubQuestions.Count == 0 || !string.IsNullOrWhiteSpace(q.Answer))
                    check(q, name);
                else
                    foreach (Question s in q.SubQuestions)
                        check(s, name + "第（" + s.Number + "）小题");
            }
            Discribe.Content.Add(string.Format("共{0}道试题", _examination.Questions.Count));
            // GroupBy keeps the order in which each type first appears, so the per-type counts
            // follow the order of the paper.
            foreach (var g in _examination.Questions.GroupBy(q => q.Type))
                Discribe.Content.Add(string.Format("{0}：{1}道", g.Key, g.Count()));
            // Any error fails the check whatever the warnings are. Warnings alone still pass, with
            // their count reported.
            if (Error.Content.Count > 0)
                Evaluate.Content.Add(string.Format("检查未通过：{0}个错误，{1}个警告", Error.Content.Count, Warning.Content.Count));
            else if (Warning.Content.Count > 0)
                Evaluate.Content.Add(string.Format("检查通过，有{0}个警告", Warning.Content.Count));
            else
                Evaluate.Content.Add("检查通过");
        }

        private void check(Question q, string name)
        {
            if (string.IsNullOrWhiteSpace(q.Answer))
                Error.Content.Add(name + "没有答案");
            if (string.IsNullOrWhiteSpace(q.Analysis))
                Warning.Content.Add(name + "没有解析");
        }
    }
}
