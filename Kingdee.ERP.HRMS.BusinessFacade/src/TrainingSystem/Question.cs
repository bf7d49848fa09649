/*
 * Wraps a question's Guid and sends each property read and write straight to the training-system
 * data layer. It creates a new QuestionDBInfo or QuestionDBUpdate per access, so nothing is cached
 * on the instance. Setting Number and deleting both go through UpdateQuestionNum, as does
 * AddQuestion, which sets Number on the new question. UpdateQuestionNum renumbers the paper's
 * questions returned by GetMaxNums before the change is stored. Outside the class, instances come
 * only from GetQuestion, because the constructor is private.
 */
using System;

namespace Kingdee.ERP.HRMS.BusinessFacade.TrainingSystem {
    public class Question {
        private System.Guid m_id;

        private Question(System.Guid id) {
            this.m_id = id;
        }

        public System.Guid ID {
            get {
                return this.m_id;
            }
        }

        /// <summary>
        /// Looked up on every read, so Paper and the renumbering steps depend on the question's row
        /// still existing.
        /// </summary>
        public System.Guid PaperID {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return db.GetPaperID(this.m_id);
            }
        }

        /// <summary>
        /// Resolves through PaperID, so one read costs two lookups.
        /// </summary>
        public Paper Paper {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return Paper.GetPaper(this.PaperID);
            }
        }

        /// <summary>
        /// Writes the number without renumbering anything. UpdateQuestionNum uses it so that
        /// shifting a sibling does not start another renumbering pass.
        /// </summary>
        private short Num {
            set {
                DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
                db.SetNumber(this.m_id, value);
            }
        }

        public short Number {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return db.GetNumber(this.m_id);
            }
            // Renumbers the siblings first, then stores this question's number. Setting 2, for
            // example, gives the other returned questions 3, 4, … in list order, and then this
            // question gets 2.
            set {
                Question.UpdateQuestionNum(this.PaperID, value, this.m_id);
                Num = value;
            }
        }

        public string Content {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return db.GetContent(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
                db.SetContent(this.m_id, value);
            }
        }

        public string Answer {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return db.GetAnswer(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
                db.SetAnswer(this.m_id, value);
            }
        }

        public short Point {
            get {
                DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
                return db.GetPoint(this.m_id);
            }
            set {
                DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
                db.SetPoint(this.m_id, value);
            }
        }

        /// <summary>
        /// Renumbering must run before the delete because PaperID reads this question's row. It
        /// starts from 0, so the returned questions become 1, 2, … and this one is skipped.
        /// </summary>
        public void DeleteQuestion() {
            DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
            Question.UpdateQuestionNum(this.PaperID, 0, this.m_id);
            db.DeleteQuestion(this.m_id);
        }

        /// <summary>
        /// Returns null only for Guid.Empty. Any other Guid yields a wrapper without checking that
        /// the question exists.
        /// </summary>
        public static Question GetQuestion(System.Guid id) {
            if (id == System.Guid.Empty) {
                return null;
            }
            return new Question(id);
        }

        public static QuestionCollection GetQuestionList(System.Guid id) {
            DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();

            return new QuestionCollection(db.GetQuestionList(id));
        }

        /// <summary>
        /// Creates the row first so the new Guid exists when the Number setter renumbers the paper
        /// and stores number.
        /// </summary>
        public static System.Guid AddQuestion(System.Guid paperid, short number) {
            System.Guid id;
            DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
            id = db.AddQuestion(paperid);
            Question q = Question.GetQuestion(id);
            q.Number = number;
            return id;

        }

        /// <summary>
        /// Stores all the values in one data-layer call and bypasses UpdateQuestionNum, so existing
        /// numbers are left as they are.
        /// </summary>
        public static void CopyQuestion(System.Guid paperid, short number, string content, string answer, int point) {
            DataAccess.TrainingSystemDB.QuestionDBUpdate db = new DataAccess.TrainingSystemDB.QuestionDBUpdate();
            db.CopyQuestion(paperid, number, content, answer, point);
        }

        /// <summary>
        /// Gives each question returned by GetMaxNums(paperid, number), except cid, the next number
        /// after number, in list order. With number 3 and two other questions listed, they receive
        /// 4 and 5.
        /// </summary>
        private static void UpdateQuestionNum(System.Guid paperid, short number, System.Guid cid) {
            DataAccess.TrainingSystemDB.QuestionDBInfo db = new DataAccess.TrainingSystemDB.QuestionDBInfo();
            QuestionCollection list = new QuestionCollection(db.GetMaxNums(paperid, number));
            short n = number;
            foreach (Question q in list) {
                if (q.ID != cid) {
                    ++n;
                    q.Num = n;
                }
            }
        }


    }
}
