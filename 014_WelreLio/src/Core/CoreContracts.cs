/*
 * Declares the core contracts: per-brain permission and expiry queries keyed by brain Guid, type
 * resolution by generic or Type argument, file checks and changes on string paths, and enums for
 * scope and entity kind.
 */
using System;

namespace WelreLio.Core {
    public interface IAllowProProvider {
        bool IsProAllowed(Guid brainId);

        bool IsEditingAllowed(Guid brainId);

        DateTime GetExpirationDate(Guid brainId);
    }

    public interface IDependencyResolver {
        T Resolve<T>() where T : class;

        object Resolve(Type serviceType);
    }

    public partial interface INativeCoreUtilities {
        bool FileExists(string path);

        void SetReadOnly(string path, bool readOnly);

        long GetFileSize(string path);
    }

    public interface ITypedEntity {
        Guid? TypeId { get; }
    }

    public enum ScopeKind : int {
        Local = 0,
        Shared = 1,
        Global = 2,
    }

    public enum EntityKind : int {
        Thought = 1,
        Link = 2,
        Settings = 3,
        Attachment = 4,
        Note = 5,
    }
}
