/*
 * Keeps a static registry of ribbon controls so other code can show or hide one by id. Add ignores
 * a control whose Id equals one already held. Show and Hide strip dashes from the given id, set
 * Visible on the first registered control whose Id contains the result, and return that control,
 * or null when none matches.
 */
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AddinUI
{
    class MainButtonManager
    {
        private static IList<RibbonControl> _ribbonButtons = new List<RibbonControl>();
        public static void Add(RibbonControl button)
        {
            foreach (RibbonControl btn in _ribbonButtons)
            {
                if (btn.Id.Equals(button.Id))
                {
                    return;
                }
            }
            _ribbonButtons.Add(button);
        }

        public static RibbonControl Show(string buttonId)
        {
            return Display(buttonId, true);
        }
        public static RibbonControl Hide(string buttonId)
        {
            return Display(buttonId, false);
        }
        private static RibbonControl Display(string buttonId, bool isShow)
        {
            string id = buttonId.Replace("-", "");
            foreach (RibbonControl btn in _ribbonButtons)
            {
                if (btn.Id.Contains(id))
                {
                    btn.Visible = isShow;
                    return btn;
                }
            }
            return null;
        }
    }
}
