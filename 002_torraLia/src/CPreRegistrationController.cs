/*
 * Declares a controller class whose only member is an empty parameterless constructor.
 */
using evmeRo;

namespace torraLia
{
    public class CPreRegistrationController
    {
        public CPreRegistrationController()
        {
        }
    }
}
