/*
 * Holds the options of HLnkConverter: text flags, dummy shortcut paths, and whether error messages
 * prefer full paths.
 */
using CommonHelpers;

namespace CommonHelpers
{
    public class HLnkConverterSettings
    {
        public HLnkConverterTxtFlags TxtFlags;

        public string ExeDummyShortcutFilePath;

        public string FolderDummyShortcutFilePath;

        public bool HasTxtFlags
        {
            get
            {
                // True as soon as any flag differs from None.
                return ( TxtFlags != HLnkConverterTxtFlags.None );
            }
        }

        /// <summary>
        /// Следует использовать полные пути файлов (если это возможно) в сообщениях об ошибках.
        /// </summary>
        public bool PreferFullFilePathsForErrorInfo;


        static HLnkConverterSettings()
        {
            CommonHelpers_SysUtils.Access();
        }


        public virtual HLnkConverterSettings Duplicate()
        {
            // Copies all fields shallowly; the copy is a separate object.
            return (HLnkConverterSettings)MemberwiseClone();
        }


    }

}
