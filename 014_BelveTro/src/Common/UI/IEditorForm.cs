namespace BelveTro.Common.UI
{
}
