/*
 * Walks the paragraphs of a formatted document once, keeping the current type, question, target
 * (the question or sub-question being filled) and field as state. Paragraphs before the first type
 * heading are skipped. After that, a heading starts a new group, an accepted title starts a
 * question, and a sub title inside a complex question starts a sub-question. Any other text goes
 * to the target as options or through append. Start must run before Examination is read.
 */
using System.Collections.Generic;
using Novacode;
using NORNELOR.WordImport.DocParse.Entities;

namespace NORNELOR.WordImport.DocParse
{
    /// <summary>
    /// 试卷解析：按题型标题分组，按题号连续的段落识别试题，综合题中按小题号识别小题
    /// </summary>
    public class ExaminationParser
    {
        private readonly DocX _docx;
        private readonly KeysFinder _finder;

        public ExaminationParser(DocX docx, KeysFinder finder)
        {
            _docx = docx;
            _finder = finder;
        }

        /// <summary>
        /// 解析出的试卷，文档中没有题型标题下的试题时为null
        /// </summary>
        public Examination Examination { get; private set; }

        public void Start()
        {
            Examination exam = new Examination();
            string type = null;
            Question question = null, target = null;
            QuestionField field = QuestionField.Stem;
            int number, last = 0;
            string rest;
            foreach (Paragraph p in _docx.Paragraphs)
            {
                string text = p.Text;
                // The returned marks are attached to whichever target is current after this
                // paragraph is handled. A type heading clears the target, so marks on a heading
                // are dropped.
                List<string> points = _finder.TakeSections(ref text);
                string t = _finder.FindQuestionType(text);
                if (t != null)
                {
                    type = t;
                    question = target = null;
                }
                else if (type == null)
                {
                    continue;
                }
                else if (_finder.FindTitle(text, out number, out rest) && (question == null || number == last + 1))
                {
                    question = target = new Question
                    {
                        ID = exam.Questions.Count + 1,
                        Number = number,
                        Type = type,
                        IsChoice = _finder.IsChoice(type),
                        IsComplex = _finder.IsComplex(type)
                    };
                    exam.Questions.Add(question);
                    last = number;
                    field = QuestionField.Stem;
                    append(target, ref field, rest);
                }
                else if (question != null && question.IsComplex && _finder.FindSubTitle(text, out number, out rest)
                         && number == question.SubQuestions.Count + 1)
                {
                    // Sub numbers must run 1, 2, 3… within their question; an out-of-sequence one
                    // falls through and is treated as text.
                    target = new Question { ID = question.ID, Number = number, Type = type };
                    question.SubQuestions.Add(target);
                    field = QuestionField.Stem;
                    append(target, ref field, rest);
                }
                else if (target != null)
                {
                    // Options are looked for only while the stem is being filled, so lettered
                    // lines inside an answer or analysis stay as text.
                    List<string> options = field == QuestionField.Stem ? _finder.FindOptions(text) : null;
                    if (options != null)
                        target.Options.AddRange(options);
                    else
                        append(target, ref field, text);
                }
                if (target != null)
                    target.Points.AddRange(points);
            }
            Examination = exam.Questions.Count > 0 ? exam : null;
        }

        /// <summary>
        /// 追加段落文字，遇到答案、解析标题时切换到答案、解析
        /// </summary>
        private void append(Question q, ref QuestionField field, string text)
        {
            int index, length;
            QuestionField next;
            // Each field title splits the text: the part before it goes to the current field. For
            // example, a title at index 5 with length 4 sends characters 0–4 on and resumes at 9
            // under the new field. That field then carries into later paragraphs.
            while ((index = _finder.FindFieldTitle(text, out next, out length)) >= 0)
            {
                q.Append(field, text.Substring(0, index));
                field = next;
                text = text.Substring(index + length);
            }
            q.Append(field, text);
        }
    }
}
