/*
 * Kinds of per-animal label data that GetLabelData sends, numbered explicitly from one to seven.
 */
namespace com.obrovan.agri.services.labels.domain
{
    public enum LabelDataType
    {
        EATING_TIME = 1,
        LEG_ACTIVITY = 2,
        NECK_ACTIVITY = 3,
        LYING_TO_STANDING_COUNT = 4,
        LYING_TIME = 5,
        WALKING_TIME = 6,
        STANDING_TIME = 7
    }
}
