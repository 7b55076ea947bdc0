// Gap: the wallpaper a thought (a type) shows behind its children, which the desktop's dynamic-wallpaper commands and
// actions set, clear and test (thought.WallpaperPath, thought.WallpaperId.HasValue); declared nowhere. Kept with the
// thought, not stored in the brain's table.
using System;

namespace WelreLio.Core.Model
{
    public partial class Thought
    {
        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Runtime.Serialization.IgnoreDataMember]
        public string WallpaperPath
        {
            get => _wallpaperPath;
            set
            {
                _wallpaperPath = value;
                WallpaperId = string.IsNullOrEmpty(value) ? null : Guid.NewGuid();
            }
        }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped, System.Runtime.Serialization.IgnoreDataMember]
        public Guid? WallpaperId { get; set; }

        private string _wallpaperPath;
    }
}
