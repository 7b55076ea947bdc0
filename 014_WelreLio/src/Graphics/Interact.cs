/*
 * Generic interaction callbacks that receive the target of type T and an InteractionMoveResult on
 * move and on release.
 */
using WelreLio;
using WelreLio.Graphics.Images;
using WelreLio.Graphics;

using System.Dynamic;

namespace WelreLio.Graphics {
    public interface Interact<T> {
        void OnMove(T target, InteractionMoveResult move);
        void OnRelease(T target, InteractionMoveResult move);
    }

}
