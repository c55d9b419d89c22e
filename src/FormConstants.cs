/*
 * Holds the category key under which localized page titles are stored.
 */
namespace Engage.RecipientForms;

public static class FormConstants
{
    public const string PageTitleCategory = "PageTitle";
}
