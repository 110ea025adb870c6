/*
 * Plain data holders for menus: a screen records its depth, the menu to go back to and its items,
 * and each item keeps its text, position, selection flag, availability and an optional picture.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Calrevel
{
    class MenuScreen
    {
        public int menuDepth;
        public int backUpMenu;
        public List<MenuItem> items;

        public MenuScreen(int depth, int prevMenu)
        {
            menuDepth = depth;
            backUpMenu = prevMenu;
            items = new List<MenuItem>();
        }
    }

    class MenuItem
    {
        public string optionText;
        public bool selected;
        public bool Available;
        public Texture2D picture;
        public Vector2 pos;

        /// <summary>
        /// The picture stays null here, and every new item starts unselected.
        /// </summary>
        public MenuItem(string text, int x, int y,bool available)
        {
            optionText = text;
            pos = new Vector2(x, y);
            selected = false;
            Available = available;
        }
    }
}
