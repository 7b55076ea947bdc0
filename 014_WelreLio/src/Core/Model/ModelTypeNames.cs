// Files of every part name the core's model types without importing WelreLio.Core.Model (their own imports name
// namespaces that hold other copies, or none): the names reach the built types here.
global using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
global using Thought = WelreLio.Core.Model.Thought;
