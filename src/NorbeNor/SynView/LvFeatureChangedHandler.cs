/*
 * Public handler shape that delivers a sender and LvFeatureChangedArgs.
 */
namespace NorbeNor.SynView
{
    public delegate void LvFeatureChangedHandler(object Sender, LvFeatureChangedArgs E);
}
