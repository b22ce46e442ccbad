/*
 * Holds six base colors, which start as the system colors, plus a table of named custom colors,
 * and paints a form's whole control tree with them. AssignColorsToForm colors the form and then
 * walks its child controls recursively. Each control gets input, button or form colors by its
 * type, or by lying inside a registered button panel. Registered excluded controls keep their own
 * colors, and in strict mode their children do too. Colors are stored through ClassInit as "Color"
 * plus a name, holding eight hex ARGB digits. Loading reads only the names that a default instance
 * holds, so custom colors must be set on that default first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Timer
{
    /* CLASS_FORM_COLORS
     * The colors every form gets through AssignColorsToForm, by default the system's colors,
     * plus named custom colors (header, overtime, statistics). Kept in Timer.ini.
     */

    public class ClassFormColors
    {
        /// <summary>
        /// Each member's name, through ToString, becomes the suffix of its ini key: Input is saved
        /// as "ColorInput". Renaming a member changes the key, and the saved value then falls back
        /// to the default.
        /// </summary>
        public enum ColorType
        {
            Form,
            ControlFont,
            Input,
            InputFont,
            Button,
            ButtonFont
        }

        private const string FORMCOLORS_KEY = "Color";

        /// <summary>
        /// The constructor fills an entry for every ColorType member, and copies and loads replace
        /// either the whole dictionary or single entries, so GetColor's lookup always finds its
        /// key.
        /// </summary>
        private Dictionary<ColorType, Color> m_tColors;
        private Dictionary<string, Color> m_tCustomColors;
        /// <summary>
        /// Both lists are matched with List.Contains, so a control is found by its own instance,
        /// not by its name.
        /// </summary>
        private List<Panel> m_tlButtonPanels;
        private List<Control> m_tlExcludedControls;
        private bool m_bStrictExclude;

        public ClassFormColors()
        {
            m_tColors = new Dictionary<ColorType, Color>();
            m_tColors[ColorType.Form] = SystemColors.Control;
            m_tColors[ColorType.ControlFont] = SystemColors.ControlText;
            m_tColors[ColorType.Input] = SystemColors.Window;
            m_tColors[ColorType.InputFont] = SystemColors.WindowText;
            m_tColors[ColorType.Button] = SystemColors.Control;
            m_tColors[ColorType.ButtonFont] = SystemColors.ControlText;
            m_tCustomColors = new Dictionary<string, Color>();
            m_tlButtonPanels = new List<Panel>();
            m_tlExcludedControls = new List<Control>();
            m_bStrictExclude = false;
        }

        /* --- colors --- */

        public Color GetColor(ColorType eType)
        {
            // The indexer throws on a missing key, which the constructor rules out by filling all
            // six members.
            return m_tColors[eType];
        }

        public void SetCustomColor(string sName, Color tColor)
        {
            m_tCustomColors[sName] = tColor;
        }

        public Color GetCustomColor(string sName)
        {
            Color tColor;
            if (m_tCustomColors.TryGetValue(sName, out tColor))
            {
                return tColor;
            }
            // Color.Empty means "not set", and a caller can test it with IsEmpty.
            return Color.Empty;
        }

        /* --- controls --- */

        public void AddButtonPanel(Panel tPanel)
        {
            m_tlButtonPanels.Add(tPanel);
        }

        public void AddExcludedControl(Control tControl)
        {
            m_tlExcludedControls.Add(tControl);
        }

        // Strict: an excluded control keeps its children out of the colors too
        public void SetStrictExclude(bool bStrict)
        {
            m_bStrictExclude = bStrict;
        }

        public void AssignColorsToForm(Form tForm)
        {
            tForm.BackColor = GetColor(ColorType.Form);
            tForm.ForeColor = GetColor(ColorType.ControlFont);
            AssignColorsToControls(tForm.Controls, false);
        }

        private void AssignColorsToControls(Control.ControlCollection tControls, bool bInButtonPanel)
        {
            foreach (Control tControl in tControls)
            {
                bool bExcluded = m_tlExcludedControls.Contains(tControl);
                // The continue also skips the recursive call below, so the control's whole subtree
                // keeps its colors.
                if (bExcluded && m_bStrictExclude)
                {
                    continue;
                }
                // Once true, this flag is passed down, so every descendant of a button panel
                // counts as part of the button area.
                bool bButtonArea = bInButtonPanel || (tControl is Panel && m_tlButtonPanels.Contains((Panel)tControl));
                // A non-strict excluded control keeps its own colors, but the recursion below
                // still colors its children.
                if (bExcluded == false)
                {
                    // Input types are checked first, so a text box inside a button panel still
                    // gets input colors.
                    if (tControl is TextBoxBase || tControl is ListControl || tControl is ListView || tControl is TreeView || tControl is UpDownBase)
                    {
                        tControl.BackColor = GetColor(ColorType.Input);
                        tControl.ForeColor = GetColor(ColorType.InputFont);
                    }
                    else if (tControl is ButtonBase || bButtonArea)
                    {
                        tControl.BackColor = GetColor(ColorType.Button);
                        tControl.ForeColor = GetColor(ColorType.ButtonFont);
                    }
                    else
                    {
                        tControl.BackColor = GetColor(ColorType.Form);
                        tControl.ForeColor = GetColor(ColorType.ControlFont);
                    }
                }
                AssignColorsToControls(tControl.Controls, bButtonArea);
            }
        }

        /* --- copies --- */

        public ClassFormColors CreateCopy()
        {
            // The new instance starts with system colors and empty lists, and CopyTo then
            // overwrites them.
            ClassFormColors tCopy = new ClassFormColors();
            CopyTo(ref tCopy);
            return tCopy;
        }

        // Full copy: colors, exclusions and button panels
        public void CopyTo(ref ClassFormColors tDest)
        {
            CopyColorsTo(ref tDest);
            // The lists are new, but they hold the same Panel and Control instances as the source.
            tDest.m_tlButtonPanels = new List<Panel>(m_tlButtonPanels);
            tDest.m_tlExcludedControls = new List<Control>(m_tlExcludedControls);
            tDest.m_bStrictExclude = m_bStrictExclude;
        }

        // Colors only: the destination keeps its own exclusions and button panels
        public void CopyColorsTo(ref ClassFormColors tDest)
        {
            // Color is a struct, so the new dictionaries hold their own values, and later changes
            // to either instance do not reach the other.
            tDest.m_tColors = new Dictionary<ColorType, Color>(m_tColors);
            tDest.m_tCustomColors = new Dictionary<string, Color>(m_tCustomColors);
        }

        /* --- ini --- */

        public void LoadFromClassInit(ClassInit tInit, ClassFormColors tDefault)
        {
            // The keys come from tDefault and not from this instance, and a missing or unparsable
            // ini value keeps the default's color.
            foreach (ColorType eType in tDefault.m_tColors.Keys)
            {
                m_tColors[eType] = LoadColor(tInit, eType.ToString(), tDefault.m_tColors[eType]);
            }
            foreach (string sName in tDefault.m_tCustomColors.Keys)
            {
                m_tCustomColors[sName] = LoadColor(tInit, sName, tDefault.m_tCustomColors[sName]);
            }
        }

        public void SaveToClassInit(ref ClassInit tInit)
        {
            foreach (KeyValuePair<ColorType, Color> tPair in m_tColors)
            {
                // An opaque red, ARGB 0xFFFF0000, is written as "FFFF0000".
                tInit.EntryAddString(FORMCOLORS_KEY + tPair.Key.ToString(), tPair.Value.ToArgb().ToString("X8"));
            }
            foreach (KeyValuePair<string, Color> tPair in m_tCustomColors)
            {
                tInit.EntryAddString(FORMCOLORS_KEY + tPair.Key, tPair.Value.ToArgb().ToString("X8"));
            }
        }

        private static Color LoadColor(ClassInit tInit, string sName, Color tDefault)
        {
            int iArgb;
            // With HexNumber, an int takes all eight digits as two's complement, so "FFFF0000"
            // parses to -65536, and FromArgb turns that back into alpha 255 and red 255. A missing
            // key gives "", which fails to parse and returns tDefault. A "0x" prefix is not
            // accepted.
            if (int.TryParse(tInit.EntryGetString(FORMCOLORS_KEY + sName, ""), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iArgb))
            {
                return Color.FromArgb(iArgb);
            }
            return tDefault;
        }
    }
}
