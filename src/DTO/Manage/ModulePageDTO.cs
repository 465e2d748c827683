/*
 * Status values SynchronizeModulePage reads to add, modify, delete or skip menu items.
 */
namespace VALRELIO.Portal.Biz.DTO.Manage
{
    public enum ModulePageStatusEnum
    {
        UnChanged = 0,
        Add = 1,
        Modify = 2,
        Delete = 3
    }

}
