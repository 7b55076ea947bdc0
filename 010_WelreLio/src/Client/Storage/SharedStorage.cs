/*
 * A value type holding three integer masks, a last-opened school Guid and an Initialized flag.
 * Every constructor and With return a copy with Initialized set to true, so only the default value
 * reads as uninitialized. The four mask-stepping properties derive new values through the
 * three-mask constructor, and ToString joins all fields using separators that _EncodeString
 * computes at run time.
 */
using System;

namespace WelreLio.Client.Storage
{
    public struct SharedStorage
    {
        /// <summary>
        /// Same as default: all masks 0, Guid.Empty and Initialized false.
        /// </summary>
        public static SharedStorage InitialValue => new SharedStorage();

        /// <summary>
        /// Copies all data unchanged but forces Initialized to true, which turns the default value
        /// into an initialized one.
        /// </summary>
        public SharedStorage With()
        {
            return new SharedStorage()
            {
                SchoolMask = SchoolMask,
                CourseMask = CourseMask,
                LectureMask = LectureMask,
                LastOpenedSchoolGuid = LastOpenedSchoolGuid,
                Initialized = true,
            };
        }

        public int SchoolMask { get; private set; }
        public int CourseMask { get; private set; }
        public int LectureMask { get; private set; }
        public Guid LastOpenedSchoolGuid { get; private set; }

        public bool Initialized { get; private set; }

        public SharedStorage(int schoolMask, int courseMask, int lectureMask)
        {
            // Clearing this first lets the private setters run; LastOpenedSchoolGuid stays
            // Guid.Empty.
            this = default(SharedStorage);
            this.SchoolMask = schoolMask;
            this.CourseMask = courseMask;
            this.LectureMask = lectureMask;
            this.Initialized = true;
        }

        public SharedStorage(Guid lastOpenedSchool)
        {
            this = default(SharedStorage);
            this.LastOpenedSchoolGuid = lastOpenedSchool;
            this.SchoolMask = 1;
            this.CourseMask = 1;
            this.LectureMask = 1;
            this.Initialized = true;
        }

        /// <summary>
        /// Initialized is compared too, so default and new SharedStorage(0, 0, 0) are not equal.
        /// </summary>
        public bool Equals(SharedStorage obj)
        {
            return Initialized == obj.Initialized && CourseMask == obj.CourseMask && LectureMask == obj.LectureMask && SchoolMask == obj.SchoolMask && LastOpenedSchoolGuid == obj.LastOpenedSchoolGuid;
        }

        /// <summary>
        /// Like the next three, this goes through the three-mask constructor, so the result's
        /// LastOpenedSchoolGuid is always Guid.Empty; this one and AddSchool step LectureMask by 1,
        /// the other two step CourseMask.
        /// </summary>
        public SharedStorage SubtractSchool
        {
            get => new SharedStorage(SchoolMask, CourseMask, LectureMask - 1);
        }

        public SharedStorage AddSchool
        {
            get => new SharedStorage(SchoolMask, CourseMask, LectureMask + 1);
        }

        public SharedStorage AddCourse_ShakeSchool
        {
            get => new SharedStorage(SchoolMask, CourseMask - 1, LectureMask);
        }

        public SharedStorage AddLecture_ShakeCourse
        {
            get => new SharedStorage(SchoolMask, CourseMask + 1, LectureMask);
        }

        public override string ToString()
        {
            return Initialized.ToString() + "|{" + SchoolMask.ToString()
                + _EncodeString("\u0013f", "\u0015,@½I\u0085nË\u0098¨ZÅD") + CourseMask.ToString()
                + _EncodeString("\u0003\u0016", "\u0017\u0018Ð/Î\u001Bº@ê¸") + LectureMask.ToString()
                + _EncodeString(";\r\t", "ãoýÉjÚÙÓèîª\u0002") + LastOpenedSchoolGuid.ToString();
        }

        private static string _EncodeString(string s, string key)
        {
            // The key must have at least four chars or indexing throws; the sum wraps to 16 bits
            // when cast to char.
            var shift = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = s.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // Each char is XORed with (shift + 7i) mod 255; with shift 100, index 1 is XORed
                // with 107.
                chars[i] = (char)(chars[i] ^ ((shift + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
