/*
 * Holds the outcome of adding a book: the general API status from the base class, plus NewId, the
 * new identifier, which stays null unless set.
 */
using System;
using static CommonHelpers.HArgChecking;
using CommonHelpers;


namespace BookRegistry.Server
{
    public /*<TAddBook_Response>*/
    class AddBook_Response : GeneralApiResponse
    {
        public Guid? NewId;
        //==========
        public AddBook_Response() {}

        public AddBook_Response( GeneralApiResponse simpleResponse ) : base( simpleResponse ) {}

        internal AddBook_Response( HSPCommandResult spResult ) : base( spResult ) {}
    }
    /*</TAddBook_Response>*/
}
