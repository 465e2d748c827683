namespace VALRELIO.Portal.Biz.Query
{
}
namespace VALRELIO.Portal.Biz.SPParam
{
}
