/*
 * Holds the Generated.* settings as read-only properties over internal fields that other code in
 * the assembly fills in. The initial field values match the Generated_* entries of
 * AdditionalParams.DefaultValues: all flags false and the heading char '0'. FolderPath starts
 * null, and both order bounds start at -1.
 */
namespace SqlCatPP
{
    internal class GeneratedParams
    {
        public bool GenerationOn { get { return _GenerationOn_; } }
        public string FolderPath { get { return _FolderPath_; } }
        public bool CleanAllSQL { get { return _CleanAllSQL_; } }
        public bool OrderedWithCleanup { get { return _OrderedWithCleanup_; } }
        public char OrderHeadingChar { get { return _OrderHeadingChar_; } }
        public bool EmbedFileNamesToOrder { get { return _EmbedFileNamesToOrder_; } }
        public bool RestoreDateIfSameContent { get { return _RestoreDateIfSameContent_; } }
        public int GenOrderMin { get { return _GenOrderMin_; } }
        public int GenOrderMax { get { return _GenOrderMax_; } }
        #region Privates
        internal bool _GenerationOn_ = false;
        internal bool _CleanAllSQL_ = false;
        internal bool _OrderedWithCleanup_ = false;
        internal bool _EmbedFileNamesToOrder_ = false;
        internal bool _RestoreDateIfSameContent_ = false;
        internal char _OrderHeadingChar_ = '0';
        internal string _FolderPath_;
        internal int _GenOrderMin_ = -1;
        internal int _GenOrderMax_ = -1;
        #endregion
    }
}
