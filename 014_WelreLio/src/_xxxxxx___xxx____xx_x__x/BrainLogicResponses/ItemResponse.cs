namespace WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Generic single-item wrapper. The "item" key stays the same whatever T is.
    /// </summary>
    public class ItemResponse<T>:ResponseBase<ItemResponse<T> >
    {

        [DataMember(Name = "item")]
        public T Item { get; set; }

        public static ItemResponse<T> Create(T item)
        {
            var response = new ItemResponse<T>();
            response.Item = item;
            return response;
        }
    }
}
