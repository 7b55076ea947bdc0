/*
 * Plain settable bag of client display, editing, visibility and sort settings, with no logic or
 * defaults of its own.
 */
using System;

namespace WelreLio.Client
{
    public class ClientOptions
    {
        public bool IsActive { get; set; }
        public String DisplayName { get; set; }
        public Boolean ShowDetails { get; set; }
        public Boolean AllowEditing { get; set; }
        public Boolean IsReadOnly { get; set; }
        public WelreLio.Client.DisplayMode Mode { get; set; }
        public WelreLio.Core.Model.ThoughtSortOrder Order { get; set; }
        public Boolean IsVisible { get; set; }
    }
}
