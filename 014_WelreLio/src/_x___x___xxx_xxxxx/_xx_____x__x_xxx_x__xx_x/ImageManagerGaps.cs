// Gaps: names ImageManager takes from its namespace and from WelreLio.__x___x___xx__x_x_xxxxx, declared nowhere.
// IImageManager: the contract ImageManager declares it fulfils and whose assembly it reads embedded images from; no
// caller calls a member through it. WorkQueue: the queue its requests are loaded on, made with a number of
// workers and the work to do per item, fed one item at a time (the readable image managers call it WorkQueue, made as
// new WorkQueue<ImageRequest>(2, ProcessRequest)): at most that many items are worked at once, off the caller's thread.
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
    public interface IImageManager
    {
    }
}

namespace WelreLio.__x___x___xx__x_x_xxxxx
{
    public sealed class WorkQueue<T>
    {
        private readonly System.Threading.SemaphoreSlim workers;
        private readonly System.Action<T> work;

        public WorkQueue(int workerCount, System.Action<T> work)
        {
            workers = new System.Threading.SemaphoreSlim(workerCount);
            this.work = work;
        }

        public void Enqueue(T item) => System.Threading.Tasks.Task.Run(async () =>
        {
            await workers.WaitAsync();
            try { work(item); }
            finally { workers.Release(); }
        });
    }
}
