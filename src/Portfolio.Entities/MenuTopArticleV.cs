/*
 * Carries one flat row that pairs a menu item ID with article fields: title, text, subtitles,
 * status and active flag. Each property reads and writes its own private field, with no checks and
 * no links to other objects.
 */
namespace Portfolio.Entities {
    public class MenuTopArticleV {
        /// <summary>
        /// Each field backs exactly one property below. Values, including null strings, are stored
        /// as given.
        /// </summary>
        private int _menuItemID;
        private int _articleID;
        private string _title;
        private string _text;
        /// <summary>
        /// Status is a short and ActiveFlag a separate bool. Nothing in this class relates the two
        /// or limits their values.
        /// </summary>
        private short _status;
        private bool _activeFlag;
        private string _subTitle;
        private string _subText;
        public virtual int MenuItemID {
            get => _menuItemID;
            set => _menuItemID = value;
        }
        public virtual int ArticleID {
            get => _articleID;
            set => _articleID = value;
        }
        public virtual string Title {
            get => _title;
            set => _title = value;
        }
        public virtual string Text {
            get => _text;
            set => _text = value;
        }
        public virtual short Status {
            get => _status;
            set => _status = value;
        }
        public virtual bool ActiveFlag {
            get => _activeFlag;
            set => _activeFlag = value;
        }
        public virtual string SubTitle {
            get => _subTitle;
            set => _subTitle = value;
        }
        public virtual string SubText {
            get => _subText;
            set => _subText = value;
        }
    }
}
