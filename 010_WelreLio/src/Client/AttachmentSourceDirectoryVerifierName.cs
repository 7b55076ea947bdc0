// IAttachmentSourceDirectoryVerifier is named bare by the verifiers of the client's scrambled copies (the null and no-op
// verifiers, the attachment-folder services) that do not import WelreLio.Client; one interface serves them all.
global using IAttachmentSourceDirectoryVerifier = WelreLio.Client.IAttachmentSourceDirectoryVerifier;
