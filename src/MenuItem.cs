/*
 * Holds one menu entry's text and flags: whether it exists, is selected or is available. It also
 * keeps a flip value that toggles between 0 and 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace wellato
{
    public class MenuItem
    {
        public bool isSelected;
        public bool exists;
        public string itemString = "";
        public int flip;
        public bool isAvailable;

        public MenuItem()
        {
            flip = 0;
            isAvailable = true;
        }

        public void SetString(string s)
        {
            itemString = s;
        }

        /// <summary>
        /// From 0 or 1 each call alternates flip; any value pushed above 1 wraps to 0.
        /// </summary>
        public void Flip()
        {
            flip++;
            if (flip > 1)
            {
                flip = 0;
            }
        }
    }
}
