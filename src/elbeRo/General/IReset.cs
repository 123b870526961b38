/*
 * Single DoReset method for objects that can be reset.
 */
namespace elbeRo.General
{
    #region Interface: IReset

    public interface IReset
    {
        #region Interface Methods

        void DoReset();

        #endregion
    }

    #endregion
}
