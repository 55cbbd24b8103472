// Stand-in for Facebook's JavaScript SDK sign-in (FB.login), which can't be had here: it signs nobody in and gives
// the page a user id of its own, kept in this browser so that the same user shares under the same id again.
var FB = {
    login: function (callback) {
        var id = localStorage.getItem('fbUserID');
        if (!id) {
            id = String(100000000000000 + Math.floor(Math.random() * 900000000000000));
            localStorage.setItem('fbUserID', id);
        }
        callback({ status: 'connected', authResponse: { userID: id } });
    }
};
