// Join: the entities the search tokenizer (SearchTokenizer in SearchToken.cs beside this file) takes
// apart under their scrambled names, declared nowhere as types of their own. The labeled one (Name and Label, its
// name tokens simplified) is the thought (015's callers name this type ThoughtEntity); the one with a summary, a
// description and a location is the calendar event (CalendarEvent's own Summary, Description and Location). The
// named one, _______x____xxxx___x___, is the link already (ScrambledLinkAndAttachmentNames.cs).
global using __x_x__xx_x__xxx_x_x____ = WelreLio.Core.Model.Thought;
global using _____xx___xxx_x__xxxxx = WelreLio.Core.Entities.CalendarEvent;
