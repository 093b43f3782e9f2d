/*
 * Static settings shared across the add-in: the stage, grade and course ids, two page sizes of 10,
 * fixed resource and paper id strings, a temp path and two database file names. All fields are
 * public, mutable and set once by the static initializer.
 */
using System;
using IAddin;

namespace DocxParse.common
{
    public static class GlobalPaper
    {
        /// <summary>
        /// The three ids are read from StageConfig once, when the class is first used. A later
        /// change in StageConfig is not seen here unless the field is reassigned.
        /// </summary>
        public static String StudySectionId = IAddin.Stage.StageConfig.Stage.ID;
        public static String GradeId = IAddin.Stage.StageConfig.Grade.ID;
        public static String SubjectId = IAddin.Stage.StageConfig.Course.ID;
        public static Int32 MyResPageSize = 10;
        public static Int32 ResSearchPageSize = 10;
        public static String BasicResId = "25447";
        public static String BasicFrontResId = "27750";
        public static String BasicBackUpResourceId = "25449";
        public static String BasicFrontBackUpResourceId = "27754";
        public static String BasicPaperId = "25486";
        public static String BasicFrontPaperId = "27757";
        /// <summary>
        /// The path is resolved once from TempFileManager for the CloudResource module.
        /// </summary>
        public static String TempDbPath = TempFileManager.GetPath(IAddin.GroupType.all, IAddin.Module.CloudResource);
        public static String DBName = "resupload.db3";
        public static String NewDBName = "SKJL.db3"; 
    }
}
