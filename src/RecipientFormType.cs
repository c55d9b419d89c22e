/*
 * Enumerates the recipient form and email kinds; Unknown is zero.
 */
namespace Engage.RecipientForms;

public enum RecipientFormType
{
    Unknown = 0,
    RecipientSignup = 1,
    RecipientOptOut = 2,
    UserInvitationEmail = 3,
    PasswordResetEmail = 4,
    LoginMethodChangedEmail = 5,
    ApxUserMigrationEmail = 6,
    JourneyPage = 7
}
