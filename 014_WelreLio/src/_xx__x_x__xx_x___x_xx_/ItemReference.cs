/*
 * Data holder linking an item object to its id, name, text and kind. The constructor sets all
 * five, and the public setters let any of them be replaced later.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    using System;
    using Newtonsoft.Json;
    using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

    public class ItemReference
    {
        public ItemReference(_x_xxxx_x__x___x_x_x__x_ item, 
                             Guid id, 
                             string name, 
                             string text, 
                             _xxx_x_xxxxx__x__xx_ kind)
        {
            Item = item;
            Id = id;
            Name = name;
            Text = text;
            Kind = kind;
        }

        public _x_xxxx_x__x___x_x_x__x_ Item { get; set; }

        public _xxx_x_xxxxx__x__xx_ Kind { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public Guid Id { get; set; }
    }
}
