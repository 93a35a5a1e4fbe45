using System.Collections.Generic;
using System.Configuration;

namespace ICMTrainerLight
{
    /// <summary>
    /// The user's settings: window place and size, language and lesson progress (user.config).
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// -1 lies on no screen, so the first run keeps the designer's centred window.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int LocationX
        {
            get { return (int)this["LocationX"]; }
            set { this["LocationX"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int LocationY
        {
            get { return (int)this["LocationY"]; }
            set { this["LocationY"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1024")]
        public int FormWidth
        {
            get { return (int)this["FormWidth"]; }
            set { this["FormWidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("763")]
        public int FormHeight
        {
            get { return (int)this["FormHeight"]; }
            set { this["FormHeight"] = value; }
        }

        /// <summary>
        /// Locale code; empty until the first run picks one.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Language
        {
            get { return (string)this["Language"]; }
            set { this["Language"] = value; }
        }

        /// <summary>
        /// 0-based index of the last selected lesson; -1 shows the start page.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("-1")]
        public int LastLection
        {
            get { return (int)this["LastLection"]; }
            set { this["LastLection"] = value; }
        }

        /// <summary>
        /// Status per lesson (imageListLarge index: 5 locked, 4 open, 3 passed, 2 failed).
        /// </summary>
        [UserScopedSetting]
        public List<int> LectionStatus
        {
            get { return (List<int>)this["LectionStatus"]; }
            set { this["LectionStatus"] = value; }
        }

        /// <summary>
        /// Per lesson, the positions in its latest run that were answered correctly.
        /// </summary>
        [UserScopedSetting]
        public List<List<int>> CorrectHandsOfLection
        {
            get { return (List<List<int>>)this["CorrectHandsOfLection"]; }
            set { this["CorrectHandsOfLection"] = value; }
        }
    }
}
